/*
 * Tests the sample dialog end to end: each test builds the dialog object and its form from
 * template 102, then drives it through the stub's message routing (clicks, WM_SYSCOMMAND, Escape)
 * and checks three outputs. Those outputs are the log list box 1009, the SECS log file written to
 * the current directory, and attribute values read back from the embedded EZGemPlus object. The
 * stub keeps one dialog at a time in static fields (dlgForm, dlgWnd, held strings), so the
 * assembly turns off test parallelization.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Xunit;
using static Module1;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The dialog built as InitInstance builds it, its buttons clicked as a person would (through the message map).
public unsafe class DialogTests : IDisposable
{
    readonly CEZGemPlusDLL_SampleDlg* dlg;
    /// <summary>
    /// The EZGemPlus object lives inside the dialog object at byte offset 184, so it needs no
    /// allocation of its own.
    /// </summary>
    readonly EZGemPlus* gem;
    readonly Form form;

    public DialogTests()
    {
        // A fresh temp directory per test means the relative path EZGemPlusDLL_Sample.log read by
        // SecsLog holds only this test's traffic.
        Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        dlg = ConstructDialog((CEZGemPlusDLL_SampleDlg*)@new((uint)sizeof(CEZGemPlusDLL_SampleDlg)));
        gem = (EZGemPlus*)((nint)dlg + 184);
        // CreateDlgForm also runs OnInitDialog, so the driver is already set up when the form is
        // shown.
        form = CreateDlgForm((CWnd*)dlg, 102);
        form.Show();
    }

    public void Dispose() => form.Dispose();

    /// <summary>
    /// Each call allocates an ANSI copy in unmanaged memory for the char* parameters of the driver
    /// calls.
    /// </summary>
    static sbyte* S(string s) => (sbyte*)Marshal.StringToHGlobalAnsi(s);

    static void SysCommand(Form f, int nID)
    {
        Message m = Message.Create(f.Handle, (int)WM_SYSCOMMAND, (IntPtr)nID, IntPtr.Zero);
        // WindowTarget.OnMessage delivers the message to DlgForm.WndProc, which passes
        // WM_SYSCOMMAND to OnWndMsg and so to the dialog's message map.
        f.WindowTarget.OnMessage(ref m);
    }

    /// <summary>
    /// PerformClick raises Click, which CreateDlgForm wired to OnWndMsg(WM_COMMAND, BN_CLICKED,
    /// id).
    /// </summary>
    void Click(int id) => ((Button)form.Controls[id.ToString()]).PerformClick();

    void Type(int id, string text) => form.Controls[id.ToString()].Text = text;

    /// <summary>
    /// The port radio buttons have ids 1030 + port, so Port(2) checks control 1032.
    /// </summary>
    void Port(int port) => ((RadioButton)form.Controls[(1030 + port).ToString()]).Checked = true;

    string[] LogList => ((ListBox)form.Controls["1009"]).Items.Cast<string>().ToArray();

    static string SecsLog => File.ReadAllText("EZGemPlusDLL_Sample.log");

    string Attr(string type, string id, string attr)
    {
        char* value = null;
        // GetAttrData returns 0 on success and sets value; any other result gives null here.
        return GetAttrData(gem, S(type), S(id), S(attr), &value) == 0 ? new string(value) : null;
    }

    [Fact]
    public void MainStartsTheDriverAndStopsItWhenTheDialogCloses()
    {
        // InitInstance builds and runs its own dialog through DoModal, so the fixture's form is
        // dropped first.
        form.Dispose();
        string[] seen = null;
        EventHandler idle = null;
        idle = (s, e) =>
        {
            // The handler removes itself first, so it runs only once, on the first idle of the
            // modal loop.
            Application.Idle -= idle;
            Form f = Application.OpenForms[0];
            Assert.Equal(24, f.Controls.OfType<Button>().Count());
            ((Button)f.Controls["1203"]).PerformClick();
            seen = ((ListBox)f.Controls["1009"]).Items.Cast<string>().ToArray();
            // 0xF060 goes through OnSysCommand to IDCANCEL, which closes the form and ends
            // Application.Run, letting InitInstance return.
            SysCommand(f, 0xF060);
        };
        Application.Idle += idle;
        CEZGemPlusDLL_SampleApp app = default;
        Assert.Equal(0, InitInstance(&app));
        Assert.Contains("Event 402, 6011", seen);
        Assert.Contains("S6F11 W", SecsLog);
        Assert.Contains("1004", SecsLog);
    }

    [Fact]
    public void GemCommandGoesOnlineRemoteAndDriverEventsReachTheLogList()
    {
        Click(1200);
        Assert.Contains("Event 1003, 0", LogList);
        GemGoOffline(gem);
        Assert.Equal("Event 1001, 0", LogList.Last());
    }

    [Fact]
    public void AlarmSetAndClearReportAlid4001()
    {
        Click(1201);
        Click(1202);
        string[] alarms = File.ReadAllLines("EZGemPlusDLL_Sample.log").Where(l => l.StartsWith("S5F1 W")).ToArray();
        Assert.Equal(2, alarms.Length);
        Assert.Contains("0xE4", alarms[0]);
        Assert.Contains("0x00", alarms[1]);
        Assert.All(alarms, l => Assert.Contains("4001", l));
        Assert.Contains("Event 402, 5001", LogList);
    }

    [Fact]
    public void EventButtonsReportTheirCeids()
    {
        Click(1203);
        Click(1204);
        string[] events = File.ReadAllLines("EZGemPlusDLL_Sample.log").Where(l => l.StartsWith("S6F11 W")).ToArray();
        Assert.Contains("1004", events[0]);
        Assert.Contains("1005", events[1]);
    }

    // Clicks each button in turn, reading the attribute it sets on the object from the driver.
    void Steps(string type, string id, params (int button, string attr, string value)[] steps)
    {
        foreach (var step in steps)
        {
            Click(step.button);
            Assert.Equal(step.value, Attr(type, id, step.attr));
        }
    }

    [Fact]
    public void TransferStatesGoToTheSelectedPortOnly()
    {
        Steps("LoadPort", "1", (1207, "TransferState", "3"));
        Port(2);
        Steps("LoadPort", "2", (1207, "TransferState", "4"), (1216, "TransferState", "5"), (1205, "TransferState", "3"));
        Assert.Equal(-1, ((ComboBox)form.Controls["1037"]).SelectedIndex);
        Assert.Contains("TransferState", SecsLog);
    }

    [Fact]
    public void CarrierArrivedAndRemovedAndAccessModeFromTheCheckBox()
    {
        Port(1);
        Steps("LoadPort", "1", (1206, "CarrierPresent", "1"), (1208, "CarrierPresent", "0"));
        ((CheckBox)form.Controls["1034"]).Checked = true;
        Steps("LoadPort", "1", (1209, "AccessMode", "1"));
        ((CheckBox)form.Controls["1034"]).Checked = false;
        Steps("LoadPort", "1", (1209, "AccessMode", "0"));
    }

    [Fact]
    public void DockDoorAndClampButtons()
    {
        Port(2);
        Steps("LoadPort", "2", (1210, "DockState", "1"), (1211, "DoorState", "1"), (1214, "ClampState", "1"), (1213, "DockState", "0"), (1212, "DoorState", "0"), (1215, "ClampState", "0"));
    }

    [Fact]
    public void CarrierIdAndSlotMapVerifiedOrFailedWithTheTypedId()
    {
        Port(1);
        Type(1025, "CAR01");
        Steps("Carrier", "CAR01", (1217, "IDStatus", "2"), (1218, "IDStatus", "3"), (1219, "SlotMapStatus", "2"), (1220, "SlotMapStatus", "3"));
        Type(1025, "X");
        // With 0, UpdateData copies the stored CString to the control, so "CAR01" returning shows
        // that the typed "X" was never saved.
        UpdateData((CWnd*)dlg, 0);
        Assert.Equal("CAR01", form.Controls["1025"].Text);
        Type(1025, "");
        // With the id box empty, the click must add no second carrier and no log line.
        int lines = LogList.Length;
        Click(1217);
        Assert.Equal(1, GetCarrierCount(gem));
        Assert.Equal(lines, LogList.Length);
    }

    [Fact]
    public void ForwardFirstAndSecondThenDeleteAll()
    {
        Type(1043, "W1");
        Click(1221);
        Assert.Equal("PM1", Attr("Substrate", "W1", "LocationID"));
        Click(1222);
        int tran, proc, read;
        GetSubstrateState(gem, S("W1"), &tran, &proc, &read);
        Assert.Equal(2, tran);
        Assert.Equal("PM2", Attr("Substrate", "W1", "LocationID"));
        Click(1223);
        Assert.Equal(0, GetSubstrateCount(gem));
    }

    [Fact]
    public void ReceivedMessageReachesTheLogListAndIsClosed()
    {
        int msg = GemCreateMsg(gem, 2, 41, 1);
        short queued = GemGetMsgQueSize(gem);
        // Handling the message must show its stream and function in the list and take it off the
        // driver's queue, one fewer than before.
        OnEZGemPlusMsg(dlg, msg);
        Assert.Equal("S2F41", LogList.Last());
        Assert.Equal(queued - 1, GemGetMsgQueSize(gem));
    }

    [Fact]
    public void SysCommandAboutIsIgnoredAndCloseCloses()
    {
        SysCommand(form, 16);
        Assert.True(form.Visible);
        SysCommand(form, 0xF060);
        Assert.False(form.Visible);
    }

    [Fact]
    public void EscapeIsCancelAndTheBaseMapEndsTheDialog()
    {
        Message esc = Message.Create(form.Handle, 0x100, (IntPtr)Keys.Escape, IntPtr.Zero);
        // WM_KEYDOWN for Escape reaches ProcessDialogKey, which routes IDCANCEL through OnWndMsg;
        // the entry in the CDialogEx base map calls OnCancel and closes the form, and
        // PreProcessMessage returns true.
        Assert.True(form.PreProcessMessage(ref esc));
        Assert.False(form.Visible);
    }
}
