// Stand-in for MFC (CWnd, CDialog, CWinApp, DDX, message maps), ATL's CString and OLE's BSTR, which
// can't be had here: the dialog is built from its template (the .rc beside the exe) as a Windows Forms
// Form. A CWnd object holds at +0 the id of the control it is attached to; CStrings and BSTRs are int
// handles to strings kept here (0 is the empty CString, as zeroed memory reads). One dialog at a time.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;

internal struct CWnd { public int nID; }
internal struct CButton { public int nID; }
internal struct CComboBox { public int nID; }
internal struct CListBox { public int nID; }
internal unsafe struct CDataExchange { public int m_bSaveAndValidate; public CWnd* m_pDlgWnd; }
[StructLayout(LayoutKind.Sequential, Size = 176)]
internal struct CWinApp { }
internal struct HICON__ { public int unused; }
internal unsafe struct CStringArray { public int* m_pData; public int m_nSize; }
// pfnGetBaseMap is a delegate*<AFX_MSGMAP*> held as void*: Mono can't lay out a struct whose field's signature names the struct
internal unsafe struct AFX_MSGMAP { public void* pfnGetBaseMap; public AFX_MSGMAP_ENTRY* lpEntries; }
internal unsafe struct AFX_MSGMAP_ENTRY { public uint nMessage, nCode, nID, nLastID; public nint nSig; public void* pfn; }

namespace ATL
{
    // CStringT (CString): a handle to a string the stand-in keeps
    internal struct CStringT { public int handle; }
    // CSimpleStringT, the same CString seen as its base
    internal struct CSimpleStringT { public int handle; }
}

internal partial class Module1
{
    // AfxSig: how a message map entry's handler is called (end of map, void(), void(UINT, LPARAM), HICON())
    internal const int AfxSig_end = 0, AfxSig_vv = 1, AfxSig_vwl = 2, AfxSig_hv = 3;
    internal const uint WM_COMMAND = 0x111, WM_SYSCOMMAND = 0x112, WM_QUERYDRAGICON = 0x37, BN_CLICKED = 0, IDCANCEL = 2;

    // the strings behind CString and BSTR handles
    internal static readonly Dictionary<int, string> HeldStrings = new Dictionary<int, string>();
    static readonly Dictionary<int, IntPtr> heldAnsi = new Dictionary<int, IntPtr>();
    static readonly Dictionary<int, IntPtr> dlgItems = new Dictionary<int, IntPtr>();
    static readonly List<Bitmap> icons = new List<Bitmap>();
    static int lastHeldString;
    static Form dlgForm;
    static nint dlgWnd;
    static unsafe AFX_MSGMAP* baseDlgMessageMap;

    static int HoldString(string s)
    {
        HeldStrings[++lastHeldString] = s;
        return lastHeldString;
    }

    static string HeldString(int handle) => handle != 0 && HeldStrings.TryGetValue(handle, out string s) ? s : "";

    static unsafe Control DlgControl(void* wnd) => dlgForm.Controls[(*(int*)wnd).ToString()];

    // the dialog's window: WM_SYSCOMMAND and other window messages go through the dialog's message map
    sealed class DlgForm : Form
    {
        protected override void WndProc(ref Message m)
        {
            if (m.Msg != WM_COMMAND && OnWndMsg((uint)m.Msg, 0, (uint)(long)m.WParam, (int)(long)m.LParam, out nint result))
            {
                m.Result = result;
                return;
            }
            base.WndProc(ref m);
        }

        // the dialog manager: Esc is IDCANCEL, routed through the dialog's map
        protected override bool ProcessDialogKey(Keys keyData)
        {
            return keyData == Keys.Escape ? OnWndMsg(WM_COMMAND, BN_CLICKED, IDCANCEL, 0, out nint _) : base.ProcessDialogKey(keyData);
        }
    }

    // CWnd::OnWndMsg: finds the entry of the dialog's map (then its base maps) and calls its handler
    static unsafe bool OnWndMsg(uint message, uint code, uint wParam, int lParam, out nint result)
    {
        result = 0;
        void* dlg = (void*)dlgWnd;
        for (AFX_MSGMAP* map = GetMessageMap((CEZGemPlusDLL_SampleDlg*)dlg); map != null; map = map->pfnGetBaseMap == null ? null : ((delegate*<AFX_MSGMAP*>)map->pfnGetBaseMap)())
        {
            for (AFX_MSGMAP_ENTRY* e = map->lpEntries; e->nSig != AfxSig_end; e++)
            {
                if (e->nMessage != message || e->nCode != code || (message == WM_COMMAND && (wParam < e->nID || wParam > e->nLastID)))
                {
                    continue;
                }
                if (e->nSig == AfxSig_vv)
                {
                    ((delegate*<void*, void>)e->pfn)(dlg);
                }
                else if (e->nSig == AfxSig_vwl)
                {
                    ((delegate*<void*, uint, int, void>)e->pfn)(dlg, wParam, lParam);
                }
                else
                {
                    result = (nint)((delegate*<void*, void*>)e->pfn)(dlg);
                }
                return true;
            }
        }
        return false;
    }

    // ON_BN_CLICKED: the message map entry of a button's click
    internal unsafe static AFX_MSGMAP_ENTRY ON_BN_CLICKED(uint nID, delegate*<CEZGemPlusDLL_SampleDlg*, void> memberFxn)
    {
        return new AFX_MSGMAP_ENTRY { nMessage = WM_COMMAND, nCode = BN_CLICKED, nID = nID, nLastID = nID, nSig = AfxSig_vv, pfn = memberFxn };
    }

    // CDialogEx::GetThisMessageMap, the base of the dialog's map: IDCANCEL to CDialog::OnCancel
    internal unsafe static AFX_MSGMAP* CDialogExMessageMap()
    {
        if (baseDlgMessageMap == null)
        {
            baseDlgMessageMap = (AFX_MSGMAP*)@new((uint)sizeof(AFX_MSGMAP));
            baseDlgMessageMap->pfnGetBaseMap = null;
            baseDlgMessageMap->lpEntries = (AFX_MSGMAP_ENTRY*)@new((uint)sizeof(AFX_MSGMAP_ENTRY) * 2U);
            baseDlgMessageMap->lpEntries[0] = ON_BN_CLICKED(IDCANCEL, &OnCancel);
            baseDlgMessageMap->lpEntries[1] = default;
        }
        return baseDlgMessageMap;
    }

    // CDialog::OnCancel: EndDialog(IDCANCEL), the window closed
    internal unsafe static void OnCancel(CEZGemPlusDLL_SampleDlg* h)
    {
        dlgForm.Close();
    }

    // CDialog::DoModal
    internal unsafe static int DoModal(CWnd* dlg, int idd)
    {
        Application.Run(CreateDlgForm(dlg, idd));
        // MFC's DoModal returns the value given to EndDialog, which is IDCANCEL (2) after a
        // cancel. This stub always returns 1, however the dialog was closed.
        return 1;
    }

    // CDialog::CreateDlgIndirect + WM_INITDIALOG: the window from template idd of the .rc beside the exe, then OnInitDialog
    internal unsafe static Form CreateDlgForm(CWnd* dlg, int idd)
    {
        string[] lines = File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EZGemPlusDLL_Sample.rc"));
        int i = Array.FindIndex(lines, l => Regex.IsMatch(l, "^" + idd + @"\s+DIALOG"));
        Match size = Regex.Match(lines[i], @"(\d+)\s*,\s*(\d+)\s*$");
        dlgForm = new DlgForm { FormBorderStyle = FormBorderStyle.FixedDialog, MaximizeBox = false, StartPosition = FormStartPosition.CenterScreen };
        // dialog base units from the font, as Windows takes them: x units are a quarter, y units an eighth
        int bx = (TextRenderer.MeasureText("ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz", dlgForm.Font).Width / 26 + 1) / 2, by = dlgForm.Font.Height;
        dlgForm.ClientSize = new Size(int.Parse(size.Groups[1].Value) * bx / 4, int.Parse(size.Groups[2].Value) * by / 8);
        dlgWnd = (nint)dlg;
        dlgItems.Clear();
        for (i++; lines[i].Trim() != "END"; i++)
        {
            Match caption = Regex.Match(lines[i], "^CAPTION \"(.*)\"");
            if (caption.Success)
            {
                dlgForm.Text = caption.Groups[1].Value;
            }
            Match m = Regex.Match(lines[i], @"^\s*([A-Z]+)\s+(?:""([^""]*)""\s*,\s*)?(-?\d+)\s*,\s*(\d+)\s*,\s*(\d+)\s*,\s*(\d+)\s*,\s*(\d+)");
            if (!m.Success)
            {
                continue;
            }
            Control c;
            switch (m.Groups[1].Value)
            {
                case "PUSHBUTTON": case "DEFPUSHBUTTON": c = new Button(); break;
                case "AUTORADIOBUTTON": c = new RadioButton(); break;
                case "AUTOCHECKBOX": c = new CheckBox(); break;
                case "EDITTEXT": c = new TextBox(); break;
                case "COMBOBOX": c = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }; break;
                case "LISTBOX": c = new ListBox { IntegralHeight = false }; break;
                default: c = new Label(); break;
            }
            uint id = (uint)int.Parse(m.Groups[3].Value);
            c.Name = m.Groups[3].Value;
            c.Text = m.Groups[2].Value;
            c.Bounds = new Rectangle(int.Parse(m.Groups[4].Value) * bx / 4, int.Parse(m.Groups[5].Value) * by / 8, int.Parse(m.Groups[6].Value) * bx / 4, int.Parse(m.Groups[7].Value) * by / 8);
            c.Click += (s, e) => OnWndMsg(WM_COMMAND, BN_CLICKED, id, 0, out nint _);
            dlgForm.Controls.Add(c);
        }
        OnInitDialog((CEZGemPlusDLL_SampleDlg*)dlg);
        return dlgForm;
    }

    // CWnd::UpdateData
    internal unsafe static int UpdateData(CWnd* h, int bSaveAndValidate)
    {
        CDataExchange dx;
        dx.m_bSaveAndValidate = bSaveAndValidate;
        dx.m_pDlgWnd = h;
        DoDataExchange((CEZGemPlusDLL_SampleDlg*)h, &dx);
        // MFC's UpdateData returns FALSE when an exchange or validation fails while saving. This
        // stub always returns 1.
        return 1;
    }

    // CWnd::DoDataExchange (MFC's own exchanges nothing)
    internal unsafe static void DoDataExchange(CWnd* h, CDataExchange* pDX)
    {
    }

    // DDX_Control: attaches the object to control nIDC
    internal unsafe static void DDX_Control(CDataExchange* pDX, int nIDC, CWnd* rControl)
    {
        rControl->nID = nIDC;
    }

    // DDX_Text: the control's text to the CString when saving, else the CString to the control
    internal unsafe static void DDX_Text(CDataExchange* pDX, int nIDC, ATL.CStringT* value)
    {
        Control c = dlgForm.Controls[nIDC.ToString()];
        if (pDX->m_bSaveAndValidate == 0)
        {
            c.Text = HeldString(value->handle);
        }
        else if (value->handle == 0)
        {
            value->handle = HoldString(c.Text);
        }
        else
        {
            HeldStrings[value->handle] = c.Text;
        }
    }

    // CButton::GetCheck
    internal unsafe static int GetCheck(CButton* h)
    {
        Control c = DlgControl(h);
        // An indeterminate three-state check box gives 1 here, because Windows Forms reports
        // Checked as true in that state. MFC's GetCheck gives BST_INDETERMINATE (2) instead.
        return (c as CheckBox)?.Checked == true || (c as RadioButton)?.Checked == true ? 1 : 0;
    }

    // CComboBox::SetCurSel: CB_ERR, selection cleared, when out of range
    internal unsafe static int SetCurSel(CComboBox* h, int nSelect)
    {
        ComboBox c = (ComboBox)DlgControl(h);
        c.SelectedIndex = nSelect >= 0 && nSelect < c.Items.Count ? nSelect : -1;
        return c.SelectedIndex;
    }

    // CWnd::SetFocus: the window that had the focus
    internal unsafe static CWnd* SetFocus(CWnd* h)
    {
        Control previous = dlgForm.ActiveControl;
        DlgControl(h).Focus();
        return previous == null ? null : GetDlgItem(null, int.Parse(previous.Name));
    }

    // CWnd::GetDlgItem: a temporary CWnd attached to control nID
    internal unsafe static CWnd* GetDlgItem(CWnd* h, int nID)
    {
        if (dlgForm.Controls[nID.ToString()] == null)
        {
            return null;
        }
        if (!dlgItems.TryGetValue(nID, out IntPtr wnd))
        {
            wnd = Marshal.AllocHGlobal(sizeof(CWnd));
            ((CWnd*)wnd)->nID = nID;
            dlgItems[nID] = wnd;
        }
        return (CWnd*)wnd;
    }

    // CSimpleStringT::operator PCXSTR: the CString as a C string
    internal unsafe static sbyte* GetString(ATL.CSimpleStringT* h)
    {
        // Each call frees the pointer the previous call returned for the same handle, so that
        // earlier result dangles. In ATL the pointer stays valid until the CString changes.
        if (heldAnsi.TryGetValue(h->handle, out IntPtr old))
        {
            Marshal.FreeHGlobal(old);
        }
        IntPtr s = Marshal.StringToHGlobalAnsi(HeldString(h->handle));
        heldAnsi[h->handle] = s;
        return (sbyte*)s;
    }

    // CWnd::OnSysCommand: the default handling
    internal unsafe static void OnSysCommand(CWnd* h, uint nID, int lParam)
    {
        // Only close, minimize, maximize and restore do anything here. MFC passes every other code
        // on to DefWindowProc, which handles moving, sizing and the keyboard menu.
        switch (nID & 0xFFF0)
        {
            case 0xF060: OnWndMsg(WM_COMMAND, BN_CLICKED, IDCANCEL, 0, out nint _); break; // WM_CLOSE, which a dialog makes IDCANCEL
            case 0xF020: dlgForm.WindowState = FormWindowState.Minimized; break;
            case 0xF030: dlgForm.WindowState = FormWindowState.Maximized; break;
            case 0xF120: dlgForm.WindowState = FormWindowState.Normal; break;
        }
    }

    // CListBox::AddString
    internal unsafe static int AddString(CListBox* h, sbyte* lpszItem)
    {
        return ((ListBox)DlgControl(h)).Items.Add(new string(lpszItem));
    }

    // CWinApp::LoadIcon: a blank placeholder (the program's icon art is missing)
    internal static int LoadIcon(int nIDResource)
    {
        icons.Add(new Bitmap(32, 32));
        return icons.Count;
    }

    // CStringArray::GetAt
    internal unsafe static ATL.CSimpleStringT* GetAt(CStringArray* h, int nIndex)
    {
        return (ATL.CSimpleStringT*)(h->m_pData + nIndex);
    }

    // CStringArray::Add
    internal unsafe static int Add(CStringArray* h, sbyte* newElement)
    {
        int bytes = (h->m_nSize + 1) * 4;
        h->m_pData = (int*)(h->m_pData == null ? Marshal.AllocHGlobal(bytes) : Marshal.ReAllocHGlobal((IntPtr)h->m_pData, (IntPtr)bytes));
        h->m_pData[h->m_nSize] = HoldString(new string(newElement));
        return h->m_nSize++;
    }

    // CSimpleStringT::AllocSysString: a BSTR copy of the CString
    internal unsafe static int AllocSysString(ATL.CSimpleStringT* h)
    {
        return HoldString(HeldString(h->handle));
    }

    // OLE SysFreeString
    internal static void SysFreeString(int bstrString)
    {
        HeldStrings.Remove(bstrString);
    }

    // operator new
    internal unsafe static void* @new(uint size)
    {
        return (void*)Marshal.AllocHGlobal((int)size);
    }

    // CWinApp::~CWinApp: the stand-in's CWinApp holds nothing to free
    internal unsafe static void DestroyWinApp(CWinApp* h)
    {
    }
}
