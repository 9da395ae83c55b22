using System.Runtime.InteropServices;

// class EZGemPlus: the wrapper object, holding the driver handle that EZGEM_CreateClass gave.
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct EZGemPlus
{
}

// class CEZGemPlusDLL_SampleDlg : CDialogEx: EZGemPlus at +184, m_hIcon at +188, controls and CStrings at the offsets DoDataExchange names.
[StructLayout(LayoutKind.Sequential, Size = 4188)]
internal struct CEZGemPlusDLL_SampleDlg
{
}

// class CEZGemPlusDLL_SampleApp : CWinApp.
[StructLayout(LayoutKind.Sequential, Size = 176)]
internal struct CEZGemPlusDLL_SampleApp
{
}
