internal partial class Module1
{
	/// <summary>
	/// Each wrapper from here down to GetObjectList reads the first int of the EZGemPlus object as
	/// the native handle and forwards it, with the other arguments unchanged, to the matching
	/// EZGEM_ entry point. The dialog passes the object at offset 184 of itself, so the handle is
	/// the int stored there. This wrapper returns short, unlike most of the others, which return
	/// int.
	/// </summary>
	internal unsafe static short SetFormatCode(EZGemPlus* h, sbyte* szItemName, sbyte* szFormatCode)
	{
		return EZGEM_SetFormatCode(*(int*)h, szItemName, szFormatCode);
	}

	/// <summary>
	/// Returns nothing, so the caller gets no status from the native call.
	/// </summary>
	internal unsafe static void SetRemoteCommandErrorCode(EZGemPlus* h, int lMsgId, sbyte* szCommand, short nParamIndex, short nErrorCode)
	{
		EZGEM_SetRemoteCommandErrorCode(*(int*)h, lMsgId, szCommand, nParamIndex, nErrorCode);
	}

	internal unsafe static int ResetMsgReceived(EZGemPlus* h, int lMsgId)
	{
		return EZGEM_ResetMsgReceived(*(int*)h, lMsgId);
	}

	/// <summary>
	/// OnInitDialog calls this once for port 1 and once for port 2, with transfer state 3, access
	/// mode 0 and an empty carrier ID.
	/// </summary>
	internal unsafe static int SetLoadPort(EZGemPlus* h, int nPortID, int nTransferState, int nAccessMode, sbyte* strLocationName, sbyte* strCarrierID)
	{
		return EZGEM_SetLoadPort(*(int*)h, nPortID, nTransferState, nAccessMode, strLocationName, strCarrierID);
	}

	/// <summary>
	/// The sample dialog calls this only from its TransferState3, TransferState4 and TransferState5
	/// buttons, passing 3, 4 or 5 unchanged.
	/// </summary>
	internal unsafe static int SetTransferState(EZGemPlus* h, int nPortID, int nTransferState)
	{
		return EZGEM_SetTransferState(*(int*)h, nPortID, nTransferState);
	}

	internal unsafe static int SetCarrierArrived(EZGemPlus* h, int nPortID)
	{
		return EZGEM_SetCarrierArrived(*(int*)h, nPortID);
	}

	internal unsafe static int SetCarrierRemoved(EZGemPlus* h, int nPortID)
	{
		return EZGEM_SetCarrierRemoved(*(int*)h, nPortID);
	}

	internal unsafe static int SetDoorState(EZGemPlus* h, int nPortID, int nState)
	{
		return EZGEM_SetDoorState(*(int*)h, nPortID, nState);
	}

	internal unsafe static int SetDockState(EZGemPlus* h, int nPortID, int nState)
	{
		return EZGEM_SetDockState(*(int*)h, nPortID, nState);
	}

	internal unsafe static int SetClampState(EZGemPlus* h, int nPortID, int nState)
	{
		return EZGEM_SetClampState(*(int*)h, nPortID, nState);
	}

	internal unsafe static int SetLoadPortAccessMode(EZGemPlus* h, int nPortID, int nMode)
	{
		return EZGEM_SetLoadPortAccessMode(*(int*)h, nPortID, nMode);
	}

	internal unsafe static int SetCarrierAccessState(EZGemPlus* h, int nPortID, int nState, sbyte* strCarrierID)
	{
		return EZGEM_SetCarrierAccessState(*(int*)h, nPortID, nState, strCarrierID);
	}

	/// <summary>
	/// The carrier ID string and nResult go to the native call as given; this wrapper does no
	/// checking.
	/// </summary>
	internal unsafe static int SetCarrierIDRead(EZGemPlus* h, int nPortID, sbyte* strCarrierID, int nResult)
	{
		return EZGEM_SetCarrierIDRead(*(int*)h, nPortID, strCarrierID, nResult);
	}

	internal unsafe static int SetCarrierIDStatus(EZGemPlus* h, int nPortID, sbyte* strCarrierID, int nStatus)
	{
		return EZGEM_SetCarrierIDStatus(*(int*)h, nPortID, strCarrierID, nStatus);
	}

	internal unsafe static int SetSlotMapRead(EZGemPlus* h, int nPortID, sbyte* strCarrierID, sbyte* strSlotMap, int nResult)
	{
		return EZGEM_SetSlotMapRead(*(int*)h, nPortID, strCarrierID, strSlotMap, nResult);
	}

	internal unsafe static int SetSlotMapStatus(EZGemPlus* h, int nPortID, sbyte* strCarrierID, int nStatus)
	{
		return EZGEM_SetSlotMapStatus(*(int*)h, nPortID, strCarrierID, nStatus);
	}

	/// <summary>
	/// lMsgId must be the identifier of the host message being answered; CAACK goes through
	/// unchanged as the reply code.
	/// </summary>
	internal unsafe static int ReplyCarrierAction(EZGemPlus* h, int lMsgId, int CAACK)
	{
		return EZGEM_ReplyCarrierAction(*(int*)h, lMsgId, CAACK);
	}

	internal unsafe static int SetCarrierActionErrorCode(EZGemPlus* h, int lMsgId, int nErrorCode, sbyte* strErrorText)
	{
		return EZGEM_SetCarrierActionErrorCode(*(int*)h, lMsgId, nErrorCode, strErrorText);
	}

	internal unsafe static int DeleteCarrier(EZGemPlus* h, sbyte* sCarrierID)
	{
		return EZGEM_DeleteCarrier(*(int*)h, sCarrierID);
	}

	internal unsafe static int DeleteAllCarrier(EZGemPlus* h)
	{
		return EZGEM_DeleteAllCarrier(*(int*)h);
	}

	internal unsafe static int CreateCarrierLoc(EZGemPlus* h, sbyte* szLocationID)
	{
		return EZGEM_CreateCarrierLoc(*(int*)h, szLocationID);
	}

	internal unsafe static int SetCarrierMove(EZGemPlus* h, sbyte* szCarrierID, sbyte* szLocationID)
	{
		return EZGEM_SetCarrierMove(*(int*)h, szCarrierID, szLocationID);
	}

	internal unsafe static int GetCarrierCount(EZGemPlus* h)
	{
		return EZGEM_GetCarrierCount(*(int*)h);
	}

	internal unsafe static int GetCarrierLocCount(EZGemPlus* h)
	{
		return EZGEM_GetCarrierLocCount(*(int*)h);
	}

	internal unsafe static int SetCarrierInternalBufferMode(EZGemPlus* h, int nMode)
	{
		return EZGEM_SetCarrierInternalBufferMode(*(int*)h, nMode);
	}

	internal unsafe static int GetHostSetPrJobCount(EZGemPlus* h, int lMsgId)
	{
		return EZGEM_GetHostSetPrJobCount(*(int*)h, lMsgId);
	}

	/// <summary>
	/// The recipe method is written through pnRecipeMethod, which must point at caller-owned
	/// storage; the return value is the call's status.
	/// </summary>
	internal unsafe static int GetPrJobRecipeMethod(EZGemPlus* h, sbyte* szPrJobID, int* pnRecipeMethod)
	{
		return EZGEM_GetPrJobRecipeMethod(*(int*)h, szPrJobID, pnRecipeMethod);
	}

	internal unsafe static int SetPrJobErrorCode(EZGemPlus* h, int lMsgId, sbyte* szPrJobID, int nErrorCode, sbyte* szErrorText)
	{
		return EZGEM_SetPrJobErrorCode(*(int*)h, lMsgId, szPrJobID, nErrorCode, szErrorText);
	}

	internal unsafe static int ReplyHostSetPrJob(EZGemPlus* h, int lMsgId)
	{
		return EZGEM_ReplyHostSetPrJob(*(int*)h, lMsgId);
	}

	internal unsafe static int ReplyPrJobCommand(EZGemPlus* h, int lMsgId)
	{
		return EZGEM_ReplyPrJobCommand(*(int*)h, lMsgId);
	}

	internal unsafe static int GetPrJobCount(EZGemPlus* h)
	{
		return EZGEM_GetPrJobCount(*(int*)h);
	}

	internal unsafe static int DeletePrJob(EZGemPlus* h, sbyte* szPrJobID)
	{
		return EZGEM_DeletePrJob(*(int*)h, szPrJobID);
	}

	internal unsafe static int DeleteAllPrJob(EZGemPlus* h)
	{
		return EZGEM_DeleteAllPrJob(*(int*)h);
	}

	/// <summary>
	/// The job state comes back through pnPrJobState, and the function's own return value is a
	/// status code.
	/// </summary>
	internal unsafe static int GetPrJobState(EZGemPlus* h, sbyte* szPrJobID, int* pnPrJobState)
	{
		return EZGEM_GetPrJobState(*(int*)h, szPrJobID, pnPrJobState);
	}

	internal unsafe static int SetPrJobState(EZGemPlus* h, sbyte* szPrJobID, int nPrJobState)
	{
		return EZGEM_SetPrJobState(*(int*)h, szPrJobID, nPrJobState);
	}

	internal unsafe static int CreatePrJob(EZGemPlus* h, sbyte* sPrJobID, int nAutoStart, sbyte* sCarrierList, sbyte* sSlotList, sbyte* sPPID)
	{
		return EZGEM_CreatePrJob(*(int*)h, sPrJobID, nAutoStart, sCarrierList, sSlotList, sPPID);
	}

	internal unsafe static int AddPrJobParam(EZGemPlus* h, sbyte* sPrJobID, sbyte* sParamName, sbyte* sParamVal)
	{
		return EZGEM_AddPrJobParam(*(int*)h, sPrJobID, sParamName, sParamVal);
	}

	/// <summary>
	/// Two values come back, the process-job count through pnPrJobCount and the auto-start setting
	/// through pnAutoStart; both pointers must be valid.
	/// </summary>
	internal unsafe static int GetCtrlJobInfo(EZGemPlus* h, sbyte* szCtrlJobID, int* pnPrJobCount, int* pnAutoStart)
	{
		return EZGEM_GetCtrlJobInfo(*(int*)h, szCtrlJobID, pnPrJobCount, pnAutoStart);
	}

	internal unsafe static int GetCtrlJobMtrlOutMapCount(EZGemPlus* h, sbyte* szCtrlJobID, int* pnMtrlOutMapCount)
	{
		return EZGEM_GetCtrlJobMtrlOutMapCount(*(int*)h, szCtrlJobID, pnMtrlOutMapCount);
	}

	internal unsafe static int GetCtrlJobCount(EZGemPlus* h)
	{
		return EZGEM_GetCtrlJobCount(*(int*)h);
	}

	internal unsafe static int ReplyCtrlJob(EZGemPlus* h, int lMsgId)
	{
		return EZGEM_ReplyCtrlJob(*(int*)h, lMsgId);
	}

	internal unsafe static int ReplyCtrlJobCommand(EZGemPlus* h, int lMsgId)
	{
		return EZGEM_ReplyCtrlJobCommand(*(int*)h, lMsgId);
	}

	internal unsafe static int DeleteCtrlJob(EZGemPlus* h, sbyte* szCtrlJobID)
	{
		return EZGEM_DeleteCtrlJob(*(int*)h, szCtrlJobID);
	}

	internal unsafe static int DeleteAllCtrlJob(EZGemPlus* h)
	{
		return EZGEM_DeleteAllCtrlJob(*(int*)h);
	}

	internal unsafe static int SetCtrlJobState(EZGemPlus* h, sbyte* szCtrlJobID, int nState)
	{
		return EZGEM_SetCtrlJobState(*(int*)h, szCtrlJobID, nState);
	}

	/// <summary>
	/// Like GetPrJobState, the control-job state is written through pnState and the return value is
	/// a status code.
	/// </summary>
	internal unsafe static int GetCtrlJobState(EZGemPlus* h, sbyte* szCtrlJobID, int* pnState)
	{
		return EZGEM_GetCtrlJobState(*(int*)h, szCtrlJobID, pnState);
	}

	internal unsafe static int CreateCtrlJob(EZGemPlus* h, sbyte* sCtrlJobID, sbyte* sPrJobList, int nAutoStat)
	{
		return EZGEM_CreateCtrlJob(*(int*)h, sCtrlJobID, sPrJobList, nAutoStat);
	}

	internal unsafe static int AddCtrlJobCarrierInputSpec(EZGemPlus* h, sbyte* szCtrlJobID, sbyte* szCarrierID)
	{
		return EZGEM_AddCtrlJobCarrierInputSpec(*(int*)h, szCtrlJobID, szCarrierID);
	}

	internal unsafe static int AddCtrlJobMtrlOutSpec(EZGemPlus* h, sbyte* szCtrlJobID, sbyte* szSrcCarrierID, sbyte* szSrcSlotList, sbyte* szDestCarrierID, sbyte* szDestSlotList)
	{
		return EZGEM_AddCtrlJobMtrlOutSpec(*(int*)h, szCtrlJobID, szSrcCarrierID, szSrcSlotList, szDestCarrierID, szDestSlotList);
	}

	internal unsafe static int CreateSubstLoc(EZGemPlus* h, sbyte* sLocID)
	{
		return EZGEM_CreateSubstLoc(*(int*)h, sLocID);
	}

	internal unsafe static int CreateSubstBatchLoc(EZGemPlus* h, sbyte* sBatchLocID)
	{
		return EZGEM_CreateSubstBatchLoc(*(int*)h, sBatchLocID);
	}

	internal unsafe static int CreateSubstrate(EZGemPlus* h, sbyte* sSubstID)
	{
		return EZGEM_CreateSubstrate(*(int*)h, sSubstID);
	}

	internal unsafe static int GetSubstLocCount(EZGemPlus* h)
	{
		return EZGEM_GetSubstLocCount(*(int*)h);
	}

	internal unsafe static int GetSubstBatchLocCount(EZGemPlus* h)
	{
		return EZGEM_GetSubstBatchLocCount(*(int*)h);
	}

	internal unsafe static int GetSubstrateCount(EZGemPlus* h)
	{
		return EZGEM_GetSubstrateCount(*(int*)h);
	}

	/// <summary>
	/// Three states come back through separate out-pointers (transfer, processing and read state);
	/// each must point at writable storage.
	/// </summary>
	internal unsafe static int GetSubstrateState(EZGemPlus* h, sbyte* sSubstID, int* pnTranState, int* pnProcState, int* pnReadState)
	{
		return EZGEM_GetSubstrateState(*(int*)h, sSubstID, pnTranState, pnProcState, pnReadState);
	}

	internal unsafe static int DeleteAllSubstrate(EZGemPlus* h)
	{
		return EZGEM_DeleteAllSubstrate(*(int*)h);
	}

	internal unsafe static int DeleteSubstrate(EZGemPlus* h, sbyte* sSubstID)
	{
		return EZGEM_DeleteSubstrate(*(int*)h, sSubstID);
	}

	/// <summary>
	/// MoveSubstrateToPM1 and MoveSubstrateToPM2 use this, passing transfer state 1 and 2
	/// respectively.
	/// </summary>
	internal unsafe static int SetSubstrateMove(EZGemPlus* h, sbyte* sSubstID, sbyte* sToLocID, int nTransferState)
	{
		return EZGEM_SetSubstrateMove(*(int*)h, sSubstID, sToLocID, nTransferState);
	}

	/// <summary>
	/// Converts the first nCount entries of psaSubstList into BSTRs, passes them to the native
	/// batch move as one array of 4-byte slots, then frees each BSTR and the array. The caller
	/// keeps ownership of the list and the batch-location string.
	/// </summary>
	internal unsafe static int SetSubstBatchMove(EZGemPlus* h, int nCount, CStringArray* psaSubstList, sbyte* sBatchLocID, int nStartPosInBatch, int nTransState)
	{
		char** ptr = null;
		int i;
		// With nCount of zero or less, ptr stays null, both loops are skipped, and the native call
		// receives a null array.
		if (nCount > 0)
		{
			uint count = (uint)nCount;
			uint size;
			// Caps the byte count instead of letting the multiplication wrap: 1073741823 * 4 =
			// 4294967292 still fits in a uint, but anything larger would overflow. For example,
			// nCount = 3 gives size 12.
			if (count <= 1073741823u)
			{
				size = count * 4u;
			}
			else
			{
				size = uint.MaxValue;
			}
			ptr = (char**)@new(size);
		}
		// Slot i receives the BSTR made from list element i; the loop assumes the list holds at
		// least nCount elements.
		i = 0;
		while (i < nCount)
		{
			*(int*)((nint)ptr + (nint)i * 4) = AllocSysString(GetAt(psaSubstList, i));
			i++;
		}
		int s = EZGEM_SetSubstBatchMove(*(int*)h, nCount, ptr, sBatchLocID, nStartPosInBatch, nTransState);
		int j = 0;
		// The strings are released only after the native call has returned, because the call reads
		// them through the array.
		while (j < nCount)
		{
			SysFreeString(*(int*)((nint)ptr + (nint)j * 4));
			j++;
		}
		delete(ptr);
		ptr = null;
		return s;
	}

	internal unsafe static int SetSubstTranState(EZGemPlus* h, sbyte* sSubstID, int nTranState)
	{
		return EZGEM_SetSubstTranState(*(int*)h, sSubstID, nTranState);
	}

	internal unsafe static int SetSubstProcState(EZGemPlus* h, sbyte* sSubstID, int nProcState)
	{
		return EZGEM_SetSubstProcState(*(int*)h, sSubstID, nProcState);
	}

	internal unsafe static int SetSubstReadState(EZGemPlus* h, sbyte* sSubstID, int nReadState)
	{
		return EZGEM_SetSubstReadState(*(int*)h, sSubstID, nReadState);
	}

	internal unsafe static int SetSubstIDRead(EZGemPlus* h, sbyte* sSubstID, sbyte* sReadID, int nReadResult)
	{
		return EZGEM_SetSubstIDRead(*(int*)h, sSubstID, sReadID, nReadResult);
	}

	internal unsafe static int ReplySubstAction(EZGemPlus* h, int lMsgId, int nRetCode, int nErrCode, sbyte* szErrText)
	{
		return EZGEM_ReplySubstAction(*(int*)h, lMsgId, nRetCode, nErrCode, szErrText);
	}

	internal unsafe static int SetSubstLocState(EZGemPlus* h, sbyte* sLocID, int nLocState)
	{
		return EZGEM_SetSubstLocState(*(int*)h, sLocID, nLocState);
	}

	/// <summary>
	/// The attribute names are written through psAttrNameList, a pointer to a string the caller
	/// owns.
	/// </summary>
	internal unsafe static int GetAttrName(EZGemPlus* h, sbyte* sObjType, char** psAttrNameList)
	{
		return EZGEM_GetAttrName(*(int*)h, sObjType, psAttrNameList);
	}

	/// <summary>
	/// The attribute value is written through psAttrData; the object type, ID and attribute name
	/// only select which value.
	/// </summary>
	internal unsafe static int GetAttrData(EZGemPlus* h, sbyte* sObjType, sbyte* sObjID, sbyte* sAttrName, char** psAttrData)
	{
		return EZGEM_GetAttrData(*(int*)h, sObjType, sObjID, sAttrName, psAttrData);
	}

	internal unsafe static int SetAttrData(EZGemPlus* h, sbyte* sObjType, sbyte* sObjID, sbyte* sAttrName, sbyte* sNewVal)
	{
		return EZGEM_SetAttrData(*(int*)h, sObjType, sObjID, sAttrName, sNewVal);
	}

	internal unsafe static int GetObjectList(EZGemPlus* h, sbyte* sObjType, char** psObjList)
	{
		return EZGEM_GetObjectList(*(int*)h, sObjType, psObjList);
	}

	/// <summary>
	/// Tears down the string stream stored at offset 96, first as an ostringstream and then through
	/// its ios base.
	/// </summary>
	internal unsafe static void DestroyMemberList(std.ostringstream* h)
	{
		DestroyOstringstream((std.ostringstream*)((nint)h + 96));
		DestroyIos((std.ios*)((nint)h + 96));
	}

	/// <summary>
	/// Runs the base exchange first, then binds each control ID to a member at a fixed offset.
	/// Control members are 116 bytes apart and text members are 4 bytes. The list box for ID 1009
	/// at offset 304 is the log; text 1025 at 1476 holds the carrier ID; text 1043 at 1480 holds
	/// the substrate ID; buttons 1031 and 1032 at 1244 and 1360 choose the port.
	/// </summary>
	internal unsafe static void DoDataExchange(CEZGemPlusDLL_SampleDlg* h, CDataExchange* pDX)
	{
		// The base class must exchange its own data before this dialog's controls are bound.
		DoDataExchange((CWnd*)h, pDX);
		DDX_Control(pDX, 1009, (CWnd*)((nint)h + 304));
		DDX_Control(pDX, 1010, (CWnd*)((nint)h + 420));
		DDX_Control(pDX, 1011, (CWnd*)((nint)h + 536));
		DDX_Text(pDX, 1020, (ATL.CStringT*)((nint)h + 656));
		DDX_Text(pDX, 1022, (ATL.CStringT*)((nint)h + 660));
		DDX_Control(pDX, 1030, (CWnd*)((nint)h + 664));
		DDX_Control(pDX, 1037, (CWnd*)((nint)h + 780));
		DDX_Control(pDX, 1034, (CWnd*)((nint)h + 896));
		DDX_Control(pDX, 1035, (CWnd*)((nint)h + 1012));
		DDX_Control(pDX, 1036, (CWnd*)((nint)h + 1128));
		DDX_Control(pDX, 1031, (CWnd*)((nint)h + 1244));
		DDX_Control(pDX, 1032, (CWnd*)((nint)h + 1360));
		DDX_Text(pDX, 1025, (ATL.CStringT*)((nint)h + 1476));
		DDX_Text(pDX, 1043, (ATL.CStringT*)((nint)h + 1480));
		DDX_Control(pDX, 1050, (CWnd*)((nint)h + 1484));
		DDX_Text(pDX, 1053, (ATL.CStringT*)((nint)h + 1604));
		DDX_Control(pDX, 1057, (CWnd*)((nint)h + 1612));
		DDX_Text(pDX, 1056, (ATL.CStringT*)((nint)h + 1728));
		DDX_Text(pDX, 1058, (ATL.CStringT*)((nint)h + 1732));
		DDX_Control(pDX, 1061, (CWnd*)((nint)h + 1736));
		DDX_Control(pDX, 1064, (CWnd*)((nint)h + 1856));
		DDX_Control(pDX, 1077, (CWnd*)((nint)h + 1972));
		DDX_Control(pDX, 1078, (CWnd*)((nint)h + 2088));
		DDX_Control(pDX, 1098, (CWnd*)((nint)h + 2204));
		DDX_Control(pDX, 1080, (CWnd*)((nint)h + 2320));
		DDX_Control(pDX, 1081, (CWnd*)((nint)h + 2436));
		DDX_Control(pDX, 1079, (CWnd*)((nint)h + 2552));
		DDX_Control(pDX, 1104, (CWnd*)((nint)h + 2668));
		DDX_Control(pDX, 1105, (CWnd*)((nint)h + 2784));
		DDX_Control(pDX, 1106, (CWnd*)((nint)h + 2900));
		DDX_Control(pDX, 1107, (CWnd*)((nint)h + 3016));
		DDX_Control(pDX, 1088, (CWnd*)((nint)h + 3132));
		DDX_Text(pDX, 1109, (ATL.CStringT*)((nint)h + 3248));
		DDX_Text(pDX, 1051, (ATL.CStringT*)((nint)h + 3252));
		DDX_Control(pDX, 1113, (CWnd*)((nint)h + 3256));
		DDX_Control(pDX, 1115, (CWnd*)((nint)h + 3372));
		DDX_Control(pDX, 1112, (CWnd*)((nint)h + 3488));
		DDX_Control(pDX, 1124, (CWnd*)((nint)h + 3604));
		DDX_Control(pDX, 1123, (CWnd*)((nint)h + 3720));
		DDX_Control(pDX, 1125, (CWnd*)((nint)h + 3836));
		DDX_Text(pDX, 1130, (ATL.CStringT*)((nint)h + 3952));
		DDX_Control(pDX, 1131, (CWnd*)((nint)h + 3956));
		DDX_Control(pDX, 1134, (CWnd*)((nint)h + 4072));
	}

	/// <summary>
	/// The dialog pointer is ignored; every dialog instance shares the one lazily built map.
	/// </summary>
	internal unsafe static AFX_MSGMAP* GetMessageMap(CEZGemPlusDLL_SampleDlg* h)
	{
		return CEZGemPlusDLL_SampleDlgMessageMap();
	}

	/// <summary>
	/// Clears the low four bits (65520 is 0xFFF0) before comparing against 16. A command that
	/// matches is swallowed here; every other system command goes to the base window handler.
	/// </summary>
	internal unsafe static void OnSysCommand(CEZGemPlusDLL_SampleDlg* h, uint nID, int lParam)
	{
		if ((nID & 65520u) != 16u)
		{
			OnSysCommand((CWnd*)h, nID, lParam);
		}
	}

	/// <summary>
	/// Returns the icon that ConstructDialog stored at offset 184 + 4, the int just after the
	/// EZGemPlus handle.
	/// </summary>
	internal unsafe static HICON__* OnQueryDragIcon(CEZGemPlusDLL_SampleDlg* h)
	{
		return (HICON__*)(*(int*)((nint)h + 188));
	}

	/// <summary>
	/// lpHandle is the dialog pointer that OnInitDialog registered with GemSetCallback, so the cast
	/// is only valid for callbacks coming from that registration.
	/// </summary>
	internal unsafe static void OnEZGemPlusEvent(void* lpHandle, short nEventId, int lParam)
	{
		CEZGemPlusDLL_SampleDlg* h = (CEZGemPlusDLL_SampleDlg*)lpHandle;
		LogEvent(h, nEventId, lParam);
	}

	/// <summary>
	/// Like OnEZGemPlusEvent, this relies on the dialog pointer registered in OnInitDialog; LogMsg
	/// also closes the message.
	/// </summary>
	internal unsafe static void OnEZGemPlusMsg(void* lpHandle, int lMsgId)
	{
		CEZGemPlusDLL_SampleDlg* h = (CEZGemPlusDLL_SampleDlg*)lpHandle;
		LogMsg(h, lMsgId);
	}

	/// <summary>
	/// Each assignment in this chain copies its base part and then returns the destination, so h
	/// ends up equal to s at every level.
	/// </summary>
	internal unsafe static std._Tree_iterator* AssignTreeIterator(std._Tree_iterator* h, std._Tree_iterator* s)
	{
		AssignTreeConstIterator((std._Tree_const_iterator*)h, (std._Tree_const_iterator*)s);
		return h;
	}

	internal unsafe static std._Tree_const_iterator* AssignTreeConstIterator(std._Tree_const_iterator* h, std._Tree_const_iterator* s)
	{
		AssignTreeUncheckedIterator((std._Tree_unchecked_const_iterator*)h, (std._Tree_unchecked_const_iterator*)s);
		return h;
	}

	/// <summary>
	/// At this level, after the base copy, the int at offset 8 is copied as well.
	/// </summary>
	internal unsafe static std._Tree_unchecked_const_iterator* AssignTreeUncheckedIterator(std._Tree_unchecked_const_iterator* h, std._Tree_unchecked_const_iterator* s)
	{
		AssignTreeIteratorBase((std._Tree_iterator_base*)h, (std._Tree_iterator_base*)s);
		*(int*)((nint)h + 8) = *(int*)((nint)s + 8);
		return h;
	}

	internal unsafe static std._Tree_iterator_base* AssignTreeIteratorBase(std._Tree_iterator_base* h, std._Tree_iterator_base* s)
	{
		AssignIteratorBase((std._Iterator_base12*)h, (std._Iterator_base12*)s);
		return h;
	}

	internal unsafe static void OnClickedGemCommand(CEZGemPlusDLL_SampleDlg* h)
	{
		GemGoOnlineRemote((EZGemPlus*)((nint)h + 184));
	}

	/// <summary>
	/// Reports alarm 4001, which OnInitDialog registered, with 228 as the second argument; the
	/// clear button sends 0 for the same alarm.
	/// </summary>
	internal unsafe static void OnClickedAlarmSet(CEZGemPlusDLL_SampleDlg* h)
	{
		GemSendAlarmReport((EZGemPlus*)((nint)h + 184), 4001, 228);
	}

	internal unsafe static void OnClickedAlarmClear(CEZGemPlusDLL_SampleDlg* h)
	{
		GemSendAlarmReport((EZGemPlus*)((nint)h + 184), 4001, 0);
	}

	/// <summary>
	/// Sends collection event 1004, one of the two events added in OnInitDialog.
	/// </summary>
	internal unsafe static void OnClickedEvent1004(CEZGemPlusDLL_SampleDlg* h)
	{
		GemSendEventReport((EZGemPlus*)((nint)h + 184), 1004);
	}

	internal unsafe static void OnClickedEvent1005(CEZGemPlusDLL_SampleDlg* h)
	{
		GemSendEventReport((EZGemPlus*)((nint)h + 184), 1005);
	}

	/// <summary>
	/// Every load-port button handler repeats this port choice. nPortID starts at 0, becomes 1 if
	/// button 1031 is checked, and becomes 2 if button 1032 is checked. The second test comes
	/// later, so with both checked the port is 2, and with neither checked port 0 goes to the
	/// driver.
	/// </summary>
	internal unsafe static void OnClickedTransferState3(CEZGemPlusDLL_SampleDlg* h)
	{
		// UpdateData(1) pulls the controls into the members through DoDataExchange; it must run
		// before the members are read.
		UpdateData((CWnd*)h, 1);
		int nPortID = 0;
		if (GetCheck((CButton*)((nint)h + 1244)) != 0)
		{
			nPortID = 1;
		}
		if (GetCheck((CButton*)((nint)h + 1360)) != 0)
		{
			nPortID = 2;
		}
		SetTransferState((EZGemPlus*)((nint)h + 184), nPortID, 3);
		// After the state change, selects entry 5 of combo box 1037 (offset 780) and moves the
		// keyboard focus to it.
		SetCurSel((CComboBox*)((nint)h + 780), 5);
		SetFocus(GetDlgItem((CWnd*)h, 1037));
	}

	internal unsafe static void OnClickedCarrierArrived(CEZGemPlusDLL_SampleDlg* h)
	{
		UpdateData((CWnd*)h, 1);
		int nPortID = 0;
		if (GetCheck((CButton*)((nint)h + 1244)) != 0)
		{
			nPortID = 1;
		}
		if (GetCheck((CButton*)((nint)h + 1360)) != 0)
		{
			nPortID = 2;
		}
		SetCarrierArrived((EZGemPlus*)((nint)h + 184), nPortID);
	}

	internal unsafe static void OnClickedTransferState4(CEZGemPlusDLL_SampleDlg* h)
	{
		UpdateData((CWnd*)h, 1);
		int nPortID = 0;
		if (GetCheck((CButton*)((nint)h + 1244)) != 0)
		{
			nPortID = 1;
		}
		if (GetCheck((CButton*)((nint)h + 1360)) != 0)
		{
			nPortID = 2;
		}
		SetTransferState((EZGemPlus*)((nint)h + 184), nPortID, 4);
	}

	internal unsafe static void OnClickedCarrierRemoved(CEZGemPlusDLL_SampleDlg* h)
	{
		UpdateData((CWnd*)h, 1);
		int nPortID = 0;
		if (GetCheck((CButton*)((nint)h + 1244)) != 0)
		{
			nPortID = 1;
		}
		if (GetCheck((CButton*)((nint)h + 1360)) != 0)
		{
			nPortID = 2;
		}
		SetCarrierRemoved((EZGemPlus*)((nint)h + 184), nPortID);
	}

	internal unsafe static void OnClickedAccessMode(CEZGemPlusDLL_SampleDlg* h)
	{
		UpdateData((CWnd*)h, 1);
		int nPortID = 0;
		if (GetCheck((CButton*)((nint)h + 1244)) != 0)
		{
			nPortID = 1;
		}
		if (GetCheck((CButton*)((nint)h + 1360)) != 0)
		{
			nPortID = 2;
		}
		// GetCheck returns the raw button state of control 1034 (0 unchecked, 1 checked, 2
		// indeterminate), and that value is passed as the access mode without mapping.
		int nMode = GetCheck((CButton*)GetDlgItem((CWnd*)h, 1034));
		SetLoadPortAccessMode((EZGemPlus*)((nint)h + 184), nPortID, nMode);
	}

	internal unsafe static void OnClickedDock(CEZGemPlusDLL_SampleDlg* h)
	{
		UpdateData((CWnd*)h, 1);
		int nPortID = 0;
		if (GetCheck((CButton*)((nint)h + 1244)) != 0)
		{
			nPortID = 1;
		}
		if (GetCheck((CButton*)((nint)h + 1360)) != 0)
		{
			nPortID = 2;
		}
		// Dock and Undock differ only in the state passed: 1 here, 0 in OnClickedUndock. Door and
		// clamp buttons follow the same 1/0 pattern.
		SetDockState((EZGemPlus*)((nint)h + 184), nPortID, 1);
	}

	internal unsafe static void OnClickedDoorState1(CEZGemPlusDLL_SampleDlg* h)
	{
		UpdateData((CWnd*)h, 1);
		int nPortID = 0;
		if (GetCheck((CButton*)((nint)h + 1244)) != 0)
		{
			nPortID = 1;
		}
		if (GetCheck((CButton*)((nint)h + 1360)) != 0)
		{
			nPortID = 2;
		}
		SetDoorState((EZGemPlus*)((nint)h + 184), nPortID, 1);
	}

	internal unsafe static void OnClickedDoorState0(CEZGemPlusDLL_SampleDlg* h)
	{
		UpdateData((CWnd*)h, 1);
		int nPortID = 0;
		if (GetCheck((CButton*)((nint)h + 1244)) != 0)
		{
			nPortID = 1;
		}
		if (GetCheck((CButton*)((nint)h + 1360)) != 0)
		{
			nPortID = 2;
		}
		SetDoorState((EZGemPlus*)((nint)h + 184), nPortID, 0);
	}

	internal unsafe static void OnClickedUndock(CEZGemPlusDLL_SampleDlg* h)
	{
		UpdateData((CWnd*)h, 1);
		int nPortID = 0;
		if (GetCheck((CButton*)((nint)h + 1244)) != 0)
		{
			nPortID = 1;
		}
		if (GetCheck((CButton*)((nint)h + 1360)) != 0)
		{
			nPortID = 2;
		}
		SetDockState((EZGemPlus*)((nint)h + 184), nPortID, 0);
	}

	internal unsafe static void OnClickedClamp(CEZGemPlusDLL_SampleDlg* h)
	{
		UpdateData((CWnd*)h, 1);
		int nPortID = 0;
		if (GetCheck((CButton*)((nint)h + 1244)) != 0)
		{
			nPortID = 1;
		}
		if (GetCheck((CButton*)((nint)h + 1360)) != 0)
		{
			nPortID = 2;
		}
		SetClampState((EZGemPlus*)((nint)h + 184), nPortID, 1);
	}

	internal unsafe static void OnClickedUnclamp(CEZGemPlusDLL_SampleDlg* h)
	{
		UpdateData((CWnd*)h, 1);
		int nPortID = 0;
		if (GetCheck((CButton*)((nint)h + 1244)) != 0)
		{
			nPortID = 1;
		}
		if (GetCheck((CButton*)((nint)h + 1360)) != 0)
		{
			nPortID = 2;
		}
		SetClampState((EZGemPlus*)((nint)h + 184), nPortID, 0);
	}

	internal unsafe static void OnClickedTransferState5(CEZGemPlusDLL_SampleDlg* h)
	{
		UpdateData((CWnd*)h, 1);
		int nPortID = 0;
		if (GetCheck((CButton*)((nint)h + 1244)) != 0)
		{
			nPortID = 1;
		}
		if (GetCheck((CButton*)((nint)h + 1360)) != 0)
		{
			nPortID = 2;
		}
		SetTransferState((EZGemPlus*)((nint)h + 184), nPortID, 5);
	}

	internal unsafe static void OnClickedCarrierIDVerified(CEZGemPlusDLL_SampleDlg* h)
	{
		UpdateData((CWnd*)h, 1);
		int nPortID = 0;
		if (GetCheck((CButton*)((nint)h + 1244)) != 0)
		{
			nPortID = 1;
		}
		if (GetCheck((CButton*)((nint)h + 1360)) != 0)
		{
			nPortID = 2;
		}
		// The carrier ID comes from the text member at 1476, which UpdateData has just refreshed
		// from edit 1025. This button passes status 2; the verify-failed button passes 3.
		SetCarrierIDStatus((EZGemPlus*)((nint)h + 184), nPortID, GetString((ATL.CSimpleStringT*)((nint)h + 1476)), 2);
	}

	internal unsafe static void OnClickedCarrierIDVerifyFailed(CEZGemPlusDLL_SampleDlg* h)
	{
		UpdateData((CWnd*)h, 1);
		int nPortID = 0;
		if (GetCheck((CButton*)((nint)h + 1244)) != 0)
		{
			nPortID = 1;
		}
		if (GetCheck((CButton*)((nint)h + 1360)) != 0)
		{
			nPortID = 2;
		}
		SetCarrierIDStatus((EZGemPlus*)((nint)h + 184), nPortID, GetString((ATL.CSimpleStringT*)((nint)h + 1476)), 3);
	}

	internal unsafe static void OnClickedSlotMapVerified(CEZGemPlusDLL_SampleDlg* h)
	{
		UpdateData((CWnd*)h, 1);
		int nPortID = 0;
		if (GetCheck((CButton*)((nint)h + 1244)) != 0)
		{
			nPortID = 1;
		}
		if (GetCheck((CButton*)((nint)h + 1360)) != 0)
		{
			nPortID = 2;
		}
		// Uses the same carrier ID text as the carrier-ID buttons. Slot-map verified passes status
		// 2 and verify-failed passes 3.
		SetSlotMapStatus((EZGemPlus*)((nint)h + 184), nPortID, GetString((ATL.CSimpleStringT*)((nint)h + 1476)), 2);
	}

	internal unsafe static void OnClickedSlotMapVerifyFailed(CEZGemPlusDLL_SampleDlg* h)
	{
		UpdateData((CWnd*)h, 1);
		int nPortID = 0;
		if (GetCheck((CButton*)((nint)h + 1244)) != 0)
		{
			nPortID = 1;
		}
		if (GetCheck((CButton*)((nint)h + 1360)) != 0)
		{
			nPortID = 2;
		}
		SetSlotMapStatus((EZGemPlus*)((nint)h + 184), nPortID, GetString((ATL.CSimpleStringT*)((nint)h + 1476)), 3);
	}

	internal unsafe static void OnClickedForwardFirst(CEZGemPlusDLL_SampleDlg* h)
	{
		MoveSubstrateToPM1(h);
	}

	internal unsafe static void OnClickedForwardSecond(CEZGemPlusDLL_SampleDlg* h)
	{
		MoveSubstrateToPM2(h);
	}

	internal unsafe static void OnClickedDeleteAllSubstrate(CEZGemPlusDLL_SampleDlg* h)
	{
		// Clears every substrate the driver tracks, with no confirmation and no check of the
		// result.
		DeleteAllSubstrate((EZGemPlus*)((nint)h + 184));
	}

	internal unsafe static std.@string* AssignString(std.@string* h, sbyte* _Ptr)
	{
		return NarrowStringAssign(h, _Ptr);
	}

	internal unsafe static sbyte* GetCString(std.@string* h)
	{
		return NarrowStringData(h);
	}

	/// <summary>
	/// Reads the int at offset 20 of the string object as its capacity.
	/// </summary>
	internal unsafe static uint GetCapacity(std.@string* h)
	{
		return (uint)(*(int*)((nint)h + 20));
	}

	/// <summary>
	/// Returns the next readable character without consuming it, or Eof. When the get area is used
	/// up, the read end can be extended to cover characters that have been written since.
	/// </summary>
	internal unsafe static int Underflow(std.stringbuf* h)
	{
		int s;
		// No get area at all means nothing can be read.
		if (gptr((std.streambuf*)h) == null)
		{
			s = Eof();
		}
		else if ((nuint)(nint)gptr((std.streambuf*)h) < (nuint)(nint)egptr((std.streambuf*)h))
		{
			s = NarrowCharToInt(gptr((std.streambuf*)h));
		}
		else if ((*(int*)((nint)h + 64) & 4) != 0 || pptr((std.streambuf*)h) == null || ((nuint)(nint)pptr((std.streambuf*)h) <= (nuint)(nint)gptr((std.streambuf*)h) && (uint)(*(int*)((nint)h + 60)) <= (nuint)(nint)gptr((std.streambuf*)h)))
		{
			s = Eof();
		}
		else
		{
			// Raises the saved end mark to pptr, so that characters written since the last read
			// become readable. For example, with gptr = egptr = p+5 and pptr = p+9, the get area
			// grows to end at p+9 and the character at p+5 is returned.
			if ((uint)(*(int*)((nint)h + 60)) < (nuint)(nint)pptr((std.streambuf*)h))
			{
				*(int*)((nint)h + 60) = (int)(nint)pptr((std.streambuf*)h);
			}
			setg((std.streambuf*)h, eback((std.streambuf*)h), gptr((std.streambuf*)h), *(int*)((nint)h + 60));
			s = NarrowCharToInt(gptr((std.streambuf*)h));
		}
		return s;
	}

	internal unsafe static std._Tree_iterator* PreIncrement(std._Tree_iterator* h)
	{
		IncrementTreeIterator((std._Tree_unchecked_const_iterator*)h);
		return h;
	}

	internal unsafe static std.pair* GetIteratorProxy(std._Tree_iterator* h)
	{
		return TreeIteratorValue(h);
	}

	/// <summary>
	/// Caches unmanaged ANSI copies by their text, so each distinct literal is allocated once and
	/// the pointer stays valid for the life of the process.
	/// </summary>
	static readonly System.Collections.Generic.Dictionary<string, nint> literals = new System.Collections.Generic.Dictionary<string, nint>();

	/// <summary>
	/// Built on first request by CEZGemPlusDLL_SampleDlgMessageMap and reused after that.
	/// </summary>
	static unsafe AFX_MSGMAP* dlgMessageMap;

	// a C string literal: static storage, made once
	internal unsafe static sbyte* Lit(string s)
	{
		// A repeated text returns the pointer cached the first time; a new text is copied into
		// unmanaged memory that is never released.
		if (!literals.TryGetValue(s, out nint p))
		{
			p = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(s);
			literals[s] = p;
		}
		return (sbyte*)p;
	}

	// CEZGemPlusDLL_SampleDlg::CEZGemPlusDLL_SampleDlg
	internal unsafe static CEZGemPlusDLL_SampleDlg* ConstructDialog(CEZGemPlusDLL_SampleDlg* h)
	{
		// Zeroes the whole dialog before anything else, so every member starts at zero before the
		// driver object and the icon are set.
		memset(h, 0, (uint)sizeof(CEZGemPlusDLL_SampleDlg));
		// The driver object lives at offset 184; the icon handle written next at 188 is the value
		// that OnQueryDragIcon returns.
		GemConstruct((EZGemPlus*)((nint)h + 184));
		*(int*)((nint)h + 188) = LoadIcon(128);
		return h;
	}

	// CEZGemPlusDLL_SampleDlg::OnInitDialog
	internal unsafe static int OnInitDialog(CEZGemPlusDLL_SampleDlg* h)
	{
		EZGemPlus* gem = (EZGemPlus*)((nint)h + 184);
		// UpdateData(0) pushes the member values into the controls, the opposite direction to the
		// button handlers.
		UpdateData((CWnd*)h, 0);
		// The callback must be registered before GemStart, so that events and messages arriving
		// once the driver runs reach LogEvent and LogMsg through this dialog pointer.
		GemSetCallback(gem, h);
		GemSetModelName(gem, Lit("EZGemPlusDLL_Sample"));
		GemSetSoftRev(gem, Lit("1.0"));
		GemSetLogFile(gem, Lit("EZGemPlusDLL_Sample.log"), 1);
		// Events 1004 and 1005 and alarm 4001 are registered here because the buttons that report
		// them assume the driver already knows them.
		GemAddCEID(gem, 1004, Lit("Event1004"), Lit("Event 1004"));
		GemAddCEID(gem, 1005, Lit("Event1005"), Lit("Event 1005"));
		GemAddALID(gem, 4001, Lit("Alarm4001"), Lit("100"));
		// Sets up ports 1 and 2 to match the values the port-choice radio buttons produce. PM1 and
		// PM2 are created as substrate locations because the forward buttons move substrates
		// there.
		SetLoadPort(gem, 1, 3, 0, Lit("LP1"), Lit(""));
		SetLoadPort(gem, 2, 3, 0, Lit("LP2"), Lit(""));
		CreateSubstLoc(gem, Lit("PM1"));
		CreateSubstLoc(gem, Lit("PM2"));
		// The port number and passive mode must be set before GemStart, which comes last.
		GemSetPort(gem, 5000);
		GemSetPassiveMode(gem, 1);
		GemStart(gem);
		// Returning 1 leaves the default focus handling to the framework.
		return 1;
	}

	// CEZGemPlusDLL_SampleDlg::GetThisMessageMap
	internal unsafe static AFX_MSGMAP* CEZGemPlusDLL_SampleDlgMessageMap()
	{
		// The map is built once; later calls return the same table.
		if (dlgMessageMap == null)
		{
			// Room for 27 entries: the two system-message entries, 24 button entries for IDs 1200
			// through 1223, and a terminator.
			AFX_MSGMAP_ENTRY* e = (AFX_MSGMAP_ENTRY*)@new((uint)sizeof(AFX_MSGMAP_ENTRY) * 27U);
			e[0] = new AFX_MSGMAP_ENTRY { nMessage = WM_SYSCOMMAND, nSig = AfxSig_vwl, pfn = (delegate*<CEZGemPlusDLL_SampleDlg*, uint, int, void>)&OnSysCommand };
			e[1] = new AFX_MSGMAP_ENTRY { nMessage = WM_QUERYDRAGICON, nSig = AfxSig_hv, pfn = (delegate*<CEZGemPlusDLL_SampleDlg*, HICON__*>)&OnQueryDragIcon };
			e[2] = ON_BN_CLICKED(1200, &OnClickedGemCommand);
			e[3] = ON_BN_CLICKED(1201, &OnClickedAlarmSet);
			e[4] = ON_BN_CLICKED(1202, &OnClickedAlarmClear);
			e[5] = ON_BN_CLICKED(1203, &OnClickedEvent1004);
			e[6] = ON_BN_CLICKED(1204, &OnClickedEvent1005);
			e[7] = ON_BN_CLICKED(1205, &OnClickedTransferState3);
			e[8] = ON_BN_CLICKED(1206, &OnClickedCarrierArrived);
			e[9] = ON_BN_CLICKED(1207, &OnClickedTransferState4);
			e[10] = ON_BN_CLICKED(1208, &OnClickedCarrierRemoved);
			e[11] = ON_BN_CLICKED(1209, &OnClickedAccessMode);
			e[12] = ON_BN_CLICKED(1210, &OnClickedDock);
			e[13] = ON_BN_CLICKED(1211, &OnClickedDoorState1);
			e[14] = ON_BN_CLICKED(1212, &OnClickedDoorState0);
			e[15] = ON_BN_CLICKED(1213, &OnClickedUndock);
			e[16] = ON_BN_CLICKED(1214, &OnClickedClamp);
			e[17] = ON_BN_CLICKED(1215, &OnClickedUnclamp);
			e[18] = ON_BN_CLICKED(1216, &OnClickedTransferState5);
			e[19] = ON_BN_CLICKED(1217, &OnClickedCarrierIDVerified);
			e[20] = ON_BN_CLICKED(1218, &OnClickedCarrierIDVerifyFailed);
			e[21] = ON_BN_CLICKED(1219, &OnClickedSlotMapVerified);
			e[22] = ON_BN_CLICKED(1220, &OnClickedSlotMapVerifyFailed);
			e[23] = ON_BN_CLICKED(1221, &OnClickedForwardFirst);
			e[24] = ON_BN_CLICKED(1222, &OnClickedForwardSecond);
			e[25] = ON_BN_CLICKED(1223, &OnClickedDeleteAllSubstrate);
			// A zeroed entry ends the table; the framework stops scanning there.
			e[26] = default;
			dlgMessageMap = (AFX_MSGMAP*)@new((uint)sizeof(AFX_MSGMAP));
			// Messages that have no entry here fall through to the CDialogEx base map.
			dlgMessageMap->pfnGetBaseMap = (delegate*<AFX_MSGMAP*>)&CDialogExMessageMap;
			dlgMessageMap->lpEntries = e;
		}
		return dlgMessageMap;
	}

	// CEZGemPlusDLL_SampleDlg::OnEZGemPlusEvent: the event in the log list
	internal unsafe static void LogEvent(CEZGemPlusDLL_SampleDlg* h, short nEventId, int lParam)
	{
		// Builds an ASCII line with an explicit NUL terminator, for example event 1004 with lParam
		// 7 gives "Event 1004, 7". fixed keeps the byte array in place while AddString reads it.
		fixed (byte* line = System.Text.Encoding.ASCII.GetBytes("Event " + nEventId + ", " + lParam + "\0"))
		{
			// Offset 304 is the list box bound to control 1009.
			AddString((CListBox*)((nint)h + 304), (sbyte*)line);
		}
	}

	// CEZGemPlusDLL_SampleDlg::OnEZGemPlusMsg: the received message's S/F in the log list, then the message closed
	internal unsafe static void LogMsg(CEZGemPlusDLL_SampleDlg* h, int lMsgId)
	{
		short nStream;
		short nFunction;
		short nWbit;
		int lLength;
		// Stream and function come back through the out-pointers; the W-bit and length are fetched
		// but not logged.
		GemGetMsgInfo((EZGemPlus*)((nint)h + 184), lMsgId, &nStream, &nFunction, &nWbit, &lLength);
		// For example, stream 6 and function 11 are logged as "S6F11".
		fixed (byte* line = System.Text.Encoding.ASCII.GetBytes("S" + nStream + "F" + nFunction + "\0"))
		{
			AddString((CListBox*)((nint)h + 304), (sbyte*)line);
		}
		// The message is closed only after its information has been read and logged.
		GemCloseMsg((EZGemPlus*)((nint)h + 184), lMsgId);
	}

	// CEZGemPlusDLL_SampleDlg: the substrate of edit 1043 forwarded to PM1, created if the driver lacks it
	internal unsafe static void MoveSubstrateToPM1(CEZGemPlusDLL_SampleDlg* h)
	{
		UpdateData((CWnd*)h, 1);
		// Both calls read the substrate ID from the text member at 1480, which UpdateData has just
		// refreshed. The move uses transfer state 1.
		CreateSubstrate((EZGemPlus*)((nint)h + 184), GetString((ATL.CSimpleStringT*)((nint)h + 1480)));
		SetSubstrateMove((EZGemPlus*)((nint)h + 184), GetString((ATL.CSimpleStringT*)((nint)h + 1480)), Lit("PM1"), 1);
	}

	// CEZGemPlusDLL_SampleDlg: the substrate of edit 1043 forwarded to PM2
	internal unsafe static void MoveSubstrateToPM2(CEZGemPlusDLL_SampleDlg* h)
	{
		UpdateData((CWnd*)h, 1);
		// Unlike MoveSubstrateToPM1, this does not create the substrate, so the ID must already be
		// known to the driver. The move uses transfer state 2.
		SetSubstrateMove((EZGemPlus*)((nint)h + 184), GetString((ATL.CSimpleStringT*)((nint)h + 1480)), Lit("PM2"), 2);
	}
}
