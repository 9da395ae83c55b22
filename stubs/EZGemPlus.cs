// Stand-in for the EZGemPlus SECS/GEM driver DLL (the EZGEM_* exports), which can't be had here.
// No GEM host is rebuilt: nothing listens on the network, no message arrives from a host. In-memory:
// every answer is computed from what the calls gave it; what is "sent" is an SML line in the SECS-II log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

internal unsafe partial class Module1
{
	// One driver instance (one handle of EZGEM_CreateClass).
	private sealed class EzState
	{
		public readonly List<EzObj> Objs = new List<EzObj>();
		public readonly Dictionary<int, EzMsg> Msgs = new Dictionary<int, EzMsg>();
		public readonly Dictionary<int, EzVar> Vars = new Dictionary<int, EzVar>();
		public readonly Dictionary<int, string> Alarms = new Dictionary<int, string>();
		public readonly HashSet<int> Ceids = new HashSet<int>();
		public readonly HashSet<string> Commands = new HashSet<string>();
		public readonly Dictionary<string, string> Config = new Dictionary<string, string>();
		public readonly Queue<(string Line, int SF)> Spool = new Queue<(string, int)>();
		public int NextMsg = 1, DataId;
		public uint MaxSpool, MaxTransmit;
		public bool Started, LogOn;
		public string Log = "";
		public void* Arg;
		public delegate*<void*, short, int, void> Ev;
		public delegate*<void*, int, void> OnMsg;
	}

	// An object of the table: type, ID, attribute name -> text.
	private sealed class EzObj { public string T, Id; public readonly Dictionary<string, string> A = new Dictionary<string, string>(); }

	// A message the driver holds: header, item tree, open lists, error codes set for its reply.
	private sealed class EzMsg
	{
		public int S, F, W;
		public readonly List<EzItem> Body = new List<EzItem>(), Errs = new List<EzItem>();
		public readonly Stack<EzItem> Open = new Stack<EzItem>();
	}

	// A SECS-II item: K = 'L' list, 'A' ASCII, 'B' binary, 'U' U4.
	private sealed class EzItem { public char K; public byte[] D = new byte[0]; public uint U; public readonly List<EzItem> L = new List<EzItem>(); }

	// A variable: kind 'S' SVID, 'D' DVID, 'E' ECID; its value and EC range.
	private sealed class EzVar { public char Kind; public string Value = ""; public double? Min, Max; }

	private static readonly List<EzState> EzStates = new List<EzState>();

	// Attribute names of each object type; "=text" gives the value a new object starts with.
	private static readonly Dictionary<string, string> EzTypes = new Dictionary<string, string>
	{
		["LoadPort"] = "TransferState=0,AccessMode=0,LocationName,CarrierID,CarrierPresent=0,DockState=0,DoorState=0,ClampState=0",
		["Carrier"] = "PortID,LocationID,AccessState=0,IDReadResult,IDStatus=0,SlotMap,SlotMapReadResult,SlotMapStatus=0",
		["CarrierLoc"] = "CarrierID",
		["ProcessJob"] = "AutoStart,CarrierList,SlotList,PPID,RecipeMethod=1,Params,State=0",
		["ControlJob"] = "PRJobList,AutoStart,CarrierInputSpec,MtrlOutSpec,State=0",
		["Substrate"] = "LocationID,BatchPos,TransportState=0,ProcessingState=0,ReadState=0,ReadID",
		["SubstLoc"] = "State=0,SubstID",
		["SubstBatchLoc"] = "State=0,SubstID",
	};

	// ---- helpers ----

	private static EzState EzG(int h)
	{
		lock (EzStates)
			return h >= 1 && h <= EzStates.Count ? EzStates[h - 1] : throw new ArgumentException("EZGemPlus: unknown driver handle " + h);
	}

	private static string EzStr(sbyte* p) => p == null ? "" : new string(p);
	private static int EzNum(string s) => int.TryParse(s, out int n) ? n : 0;
	private static EzObj EzFind(EzState g, string t, string id) => g.Objs.Find(o => o.T == t && o.Id == id);
	private static EzObj EzFindLoc(EzState g, string id) => EzFind(g, "SubstLoc", id) ?? EzFind(g, "SubstBatchLoc", id);
	private static int EzCount(int h, string t) => EzG(h).Objs.Count(o => o.T == t);
	private static int EzConfig(int h, string key, object value) { EzG(h).Config[key] = value.ToString(); return 0; }

	private static int EzOut(char** ps, string s)
	{ if (ps == null) return -3; *ps = (char*)Marshal.StringToBSTR(s); return 0; }

	private static EzObj EzNew(EzState g, string t, string id)
	{
		var o = new EzObj { T = t, Id = id };
		foreach (var kv in EzTypes[t].Split(',').Select(a => a.Split('='))) o.A[kv[0]] = kv.Length > 1 ? kv[1] : "";
		g.Objs.Add(o);
		return o;
	}

	private static int EzCreate(int h, string t, sbyte* id, params object[] init)
	{
		var g = EzG(h); var s = EzStr(id);
		if (s == "") return -3;
		if (EzFind(g, t, s) != null) return -2;
		var o = EzNew(g, t, s);
		for (int i = 0; i + 1 < init.Length; i += 2) o.A[(string)init[i]] = init[i + 1].ToString();
		return 0;
	}

	// Removes id from the comma-separated attr of every object (a carrier's or substrate's places).
	private static void EzUnlink(EzState g, string attr, string id)
	{
		foreach (var o in g.Objs)
			if (o.A.TryGetValue(attr, out var v) && v != "") o.A[attr] = string.Join(",", v.Split(',').Where(x => x != id));
	}

	private static int EzDelete(int h, string t, sbyte* id, bool all)
	{
		var g = EzG(h); var s = EzStr(id);
		var gone = g.Objs.Where(o => o.T == t && (all || o.Id == s)).ToList();
		if (gone.Count == 0 && !all) return -1;
		foreach (var o in gone)
		{
			g.Objs.Remove(o);
			if (t == "Carrier" || t == "Substrate") EzUnlink(g, t == "Carrier" ? "CarrierID" : "SubstID", o.Id);
		}
		return 0;
	}

	// Reads one attribute of an object as a number; -1 when the object is unknown.
	private static int EzGetNum(int h, string t, sbyte* id, string attr, int* p)
	{ var o = EzFind(EzG(h), t, EzStr(id)); if (o == null) return -1; if (p != null) *p = EzNum(o.A[attr]); return 0; }

	// Sets an attribute and reports the change to the host: S6F11 W <L[4] type ID attribute value>.
	private static void EzSet(EzState g, EzObj o, string attr, string v)
	{ o.A[attr] = v; EzSend(g, 6, 11, true, EzL(EzA(o.T), EzA(o.Id), EzA(attr), EzA(v))); }

	private static int EzSetIn(EzState g, EzObj o, params object[] attrVals)
	{ if (o == null) return -1; for (int i = 0; i + 1 < attrVals.Length; i += 2) EzSet(g, o, (string)attrVals[i], attrVals[i + 1].ToString()); return 0; }

	private static int EzSetState(int h, string t, sbyte* id, string attr, int v) { var g = EzG(h); return EzSetIn(g, EzFind(g, t, EzStr(id)), attr, v); }
	private static int EzPortSet(int h, int port, string attr, int v) { var g = EzG(h); return EzSetIn(g, EzFind(g, "LoadPort", port.ToString()), attr, v); }

	// The carrier named at a port: made (and placed at the port) by the first call that names it there.
	private static int EzAtPort(EzState g, int port, string cid, out EzObj c)
	{
		c = null;
		var p = EzFind(g, "LoadPort", port.ToString());
		if (p == null) return -1;
		if (cid == "") return -3;
		c = EzFind(g, "Carrier", cid);
		if (c == null || p.A["CarrierID"] != cid)
		{
			c = c ?? EzNew(g, "Carrier", cid);
			EzUnlink(g, "CarrierID", cid);
			c.A["PortID"] = p.Id; c.A["LocationID"] = p.A["LocationName"]; p.A["CarrierID"] = cid;
			var l = EzFind(g, "CarrierLoc", p.A["LocationName"]);
			if (l != null) l.A["CarrierID"] = cid;
		}
		return 0;
	}

	private static int EzCarrierSet(int h, int port, sbyte* cid, params object[] attrVals)
	{ var g = EzG(h); int r = EzAtPort(g, port, EzStr(cid), out var c); return r != 0 ? r : EzSetIn(g, c, attrVals); }

	// Puts a substrate at a location: the old location's SubstID loses it, the new one's gets it.
	private static void EzPlace(EzState g, EzObj s, EzObj l, int trans, string pos)
	{
		EzUnlink(g, "SubstID", s.Id);
		l.A["SubstID"] = l.T == "SubstLoc" || l.A["SubstID"] == "" ? s.Id : l.A["SubstID"] + "," + s.Id;
		s.A["BatchPos"] = pos;
		EzSetIn(g, s, "LocationID", l.Id, "TransportState", trans);
	}

	// Items, their SML and their SECS-II encoded length.
	private static EzItem EzA(string s) => new EzItem { K = 'A', D = Encoding.Default.GetBytes(s) };
	private static EzItem EzB(params byte[] b) => new EzItem { K = 'B', D = b };
	private static EzItem EzU(long v) => new EzItem { K = 'U', U = (uint)v };
	private static EzItem EzL(IEnumerable<EzItem> kids) { var l = new EzItem { K = 'L' }; l.L.AddRange(kids); return l; }
	private static EzItem EzL(params EzItem[] kids) => EzL((IEnumerable<EzItem>)kids);
	private static string EzText(EzItem i) => i.K == 'A' ? Encoding.Default.GetString(i.D) : EzSml(i);

	private static string EzSml(EzItem i) => i.K == 'L' ? "<L[" + i.L.Count + "]" + string.Concat(i.L.Select(k => " " + EzSml(k))) + ">"
		: i.K == 'A' ? "<A \"" + EzText(i) + "\">" : i.K == 'U' ? "<U4 " + i.U + ">" : "<B" + string.Concat(i.D.Select(b => " 0x" + b.ToString("X2"))) + ">";

	private static int EzLen(EzItem i)
	{
		int n = i.K == 'L' ? i.L.Count : i.K == 'U' ? 4 : i.D.Length;
		return 1 + (n <= 0xFF ? 1 : n <= 0xFFFF ? 2 : 3) + (i.K == 'L' ? i.L.Sum(EzLen) : n);
	}

	private static EzMsg EzMsgOf(int h, int id) => EzG(h).Msgs.TryGetValue(id, out var m) ? m : null;
	private static EzItem EzOuterList(EzMsg m) => m.Body.FirstOrDefault(i => i.K == 'L');

	// Adds an item into the innermost open list (a list item is opened).
	private static short EzAddItem(int h, int id, EzItem item)
	{
		var m = EzMsgOf(h, id);
		if (m == null) return -1;
		(m.Open.Count > 0 ? m.Open.Peek().L : m.Body).Add(item);
		if (item.K == 'L') m.Open.Push(item);
		return 0;
	}

	private static byte[] EzBytes(void* p, int n)
	{ var b = new byte[n]; if (n > 0) Marshal.Copy((IntPtr)p, b, 0, n); return b; }

	private static void EzRaise(EzState g, short id, int lParam) { if (g.Ev != null) g.Ev(g.Arg, id, lParam); }

	// Sends a message to the host: logged and reported (event 402) when started, spooled otherwise.
	private static int EzSend(EzState g, int s, int f, bool w, params EzItem[] body)
	{
		var line = "S" + s + "F" + f + (w ? " W" : "") + string.Concat(body.Select(i => " " + EzSml(i)));
		if (g.Started) EzEmit(g, line, s * 1000 + f);
		else if (g.MaxSpool == 0 || g.Spool.Count < g.MaxSpool) g.Spool.Enqueue((line, s * 1000 + f));
		return 0;
	}

	private static void EzEmit(EzState g, string line, int sf)
	{
		if (g.LogOn && g.Log != "")
		{
			try { File.AppendAllText(g.Log, line + Environment.NewLine); } catch (IOException) { } catch (UnauthorizedAccessException) { }
		}
		EzRaise(g, 402, sf);
	}

	// Replies to a held message: same stream, function + 1, no W-bit.
	private static int EzReply(int h, int id, Func<EzMsg, EzItem> body)
	{ var m = EzMsgOf(h, id); return m == null ? -1 : EzSend(EzG(h), m.S, m.F + 1, false, body(m)); }

	// The usual reply body: <L[2] <B ack> <L[n] the error codes set for the message, then extra>>.
	private static EzItem EzAck(EzMsg m, int ack, params EzItem[] extra) => EzL(EzB((byte)ack), EzL(m.Errs.Concat(extra)));
	private static int EzJobAck(int h, int id) => EzReply(h, id, m => EzAck(m, m.Errs.Count == 0 ? 0 : 1));

	private static int EzAddError(int h, int id, params EzItem[] err)
	{ var m = EzMsgOf(h, id); if (m == null) return -1; m.Errs.Add(EzL(err)); return 0; }

	private static int EzAddVar(int h, int id, char kind)
	{ var g = EzG(h); if (g.Vars.ContainsKey(id)) return -2; g.Vars[id] = new EzVar { Kind = kind }; return 0; }

	// Sets a variable's value; kind '\0' = any kind; an EC value stays inside its range.
	private static int EzSetVar(int h, int id, char kind, sbyte* value)
	{
		if (!EzG(h).Vars.TryGetValue(id, out var v) || (kind != 0 && v.Kind != kind)) return -1;
		var s = EzStr(value);
		if (v.Kind == 'E' && v.Min != null && (!double.TryParse(s, out double d) || d < v.Min || d > v.Max)) return -3;
		v.Value = s;
		return 0;
	}

	// ---- the driver: instance, start/stop, settings, control state ----

	internal unsafe static int EZGEM_CreateClass() { lock (EzStates) { EzStates.Add(new EzState()); return EzStates.Count; } }

	/// <summary>
	/// pfnMsg is stored but never called in this stub, because no host message ever arrives.
	/// </summary>
	internal unsafe static void EZGEM_SetCallback(int h, void* lpHandle, delegate*<void*, short, int, void> pfnEvent, delegate*<void*, int, void> pfnMsg)
	{ var g = EzG(h); g.Arg = lpHandle; g.Ev = pfnEvent; g.OnMsg = pfnMsg; }

	internal unsafe static short EZGEM_Start(int h)
	{
		var g = EzG(h);
		g.Started = true;
		for (uint n = 0; g.Spool.Count > 0 && (g.MaxTransmit == 0 || n < g.MaxTransmit); n++)
		{
			var (line, sf) = g.Spool.Dequeue();
			EzEmit(g, line, sf);
		}
		return 0;
	}

	internal unsafe static short EZGEM_Stop(int h) { EzG(h).Started = false; return 0; }
	internal unsafe static int EZGEM_GetSpoolCount(int h) => EzG(h).Spool.Count;
	internal unsafe static void EZGEM_SetMaxSpoolCount(int h, uint nMaxSpoolCount) => EzG(h).MaxSpool = nMaxSpoolCount;
	internal unsafe static void EZGEM_SetMaxSpoolTransmitCount(int h, uint nMaxSpoolTransmit) => EzG(h).MaxTransmit = nMaxSpoolTransmit;

	internal unsafe static void EZGEM_SetLogFile(int h, sbyte* strFileName, short bLogSecsII) { var g = EzG(h); g.Log = EzStr(strFileName); g.LogOn = bLogSecsII != 0; }

	internal unsafe static void EZGEM_SetModelName(int h, sbyte* lpszModelName) => EzConfig(h, "ModelName", EzStr(lpszModelName));
	internal unsafe static void EZGEM_SetSoftRev(int h, sbyte* lpszSoftRev) => EzConfig(h, "SoftRev", EzStr(lpszSoftRev));
	internal unsafe static void EZGEM_SetPort(int h, short nNewValue) => EzConfig(h, "Port", nNewValue);
	internal unsafe static void EZGEM_SetPassiveMode(int h, short bNewValue) => EzConfig(h, "PassiveMode", bNewValue);
	internal unsafe static void EZGEM_SetFormatCheck(int h, short bEnabled) => EzConfig(h, "FormatCheck", bEnabled);
	internal unsafe static void EZGEM_SetFormatFile(int h, sbyte* lpszFormatFile) => EzConfig(h, "FormatFile", EzStr(lpszFormatFile));
	internal unsafe static int EZGEM_SetCarrierInternalBufferMode(int h, int nMode) => EzConfig(h, "CarrierInternalBufferMode", nMode);
	internal unsafe static int EZGEM_SetTimeFormat(int h, short nTimeFormat) => nTimeFormat < 0 || nTimeFormat > 2 ? -3 : EzConfig(h, "TimeFormat", nTimeFormat);
	internal unsafe static int EZGEM_DisableAutoReply(int h, short nStream, short nFunction) => nStream <= 0 || nFunction <= 0 ? -3 : EzConfig(h, "NoAutoReply S" + nStream + "F" + nFunction, "1");

	internal unsafe static short EZGEM_SetFormatCode(int h, sbyte* szItemName, sbyte* szFormatCode)
	{
		string item = EzStr(szItemName), code = EzStr(szFormatCode);
		return (short)(item == "" || code == "" ? -3 : EzConfig(h, "FormatCode " + item, code));
	}

	// Control state (GEM CONTROLSTATE 1 offline, 4 online local, 5 online remote), with its event.
	private static void EzControl(int h, int state, short ev) { EzConfig(h, "ControlState", state); EzRaise(EzG(h), ev, 0); }
	internal unsafe static void EZGEM_GoOffline(int h) => EzControl(h, 1, 1001);
	internal unsafe static void EZGEM_GoOnlineLocal(int h) => EzControl(h, 4, 1002);
	internal unsafe static void EZGEM_GoOnlineRemote(int h) => EzControl(h, 5, 1003);

	// ---- messages ----

	private static int EzHold(EzState g, EzMsg m) { g.Msgs[g.NextMsg] = m; return g.NextMsg++; }

	internal unsafe static int EZGEM_CreateMsg(int h, short nStream, short nFunction, short nWbit)
	{
		if (nStream < 0 || nStream > 127 || nFunction < 0 || nFunction > 255) return -3;
		return EzHold(EzG(h), new EzMsg { S = nStream, F = nFunction, W = nWbit != 0 ? 1 : 0 });
	}

	internal unsafe static int EZGEM_CreateReplyMsg(int h, int lMsgId)
	{ var m = EzMsgOf(h, lMsgId); return m == null ? -1 : EzHold(EzG(h), new EzMsg { S = m.S, F = m.F + 1 }); }

	internal unsafe static short EZGEM_CloseMsg(int h, int lMsgId) => (short)(EzG(h).Msgs.Remove(lMsgId) ? 0 : -1);
	internal unsafe static short EZGEM_GetMsgQueSize(int h) => (short)EzG(h).Msgs.Count;

	internal unsafe static short EZGEM_GetMsgInfo(int h, int lMsgId, short* pnStream, short* pnFunction, short* pnWbit, int* plLength)
	{
		var m = EzMsgOf(h, lMsgId);
		if (m == null) return -1;
		if (pnStream != null) *pnStream = (short)m.S;
		if (pnFunction != null) *pnFunction = (short)m.F;
		if (pnWbit != null) *pnWbit = (short)m.W;
		if (plLength != null) *plLength = m.Body.Sum(EzLen);
		return 0;
	}

	internal unsafe static short EZGEM_OpenListItem(int h, int lMsgId) => EzAddItem(h, lMsgId, new EzItem { K = 'L' });

	internal unsafe static short EZGEM_CloseListItem(int h, int lMsgId)
	{
		var m = EzMsgOf(h, lMsgId);
		if (m == null) return -1;
		if (m.Open.Count == 0) return -3;
		m.Open.Pop();
		return 0;
	}

	internal unsafe static short EZGEM_GetListItemOpen(int h, int lMsgId) => (short)(EzMsgOf(h, lMsgId)?.Open.Count ?? -1);

	internal unsafe static short EZGEM_AddAsciiItem(int h, int lMsgId, sbyte* pszValue, int lCount)
		=> lCount < 0 || (pszValue == null && lCount > 0) ? (short)-3 : EzAddItem(h, lMsgId, new EzItem { K = 'A', D = EzBytes(pszValue, lCount) });

	internal unsafe static short EZGEM_AddByteItem(int h, int lMsgId, byte* pValue, int lCount)
		=> lCount < 0 || (pValue == null && lCount > 0) ? (short)-3 : EzAddItem(h, lMsgId, EzB(EzBytes(pValue, lCount)));

	internal unsafe static int EZGEM_AddFileBinaryItem(int h, int lMsgId, sbyte* szFile)
	{
		if (EzMsgOf(h, lMsgId) == null) return -1;
		byte[] data;
		try { data = File.ReadAllBytes(EzStr(szFile)); }
		catch (Exception) { return -3; }
		return EzAddItem(h, lMsgId, EzB(data));
	}

	internal unsafe static int EZGEM_GetListChildItem(int h, int lMsgId, sbyte* sDelimiter, char** psValue, int* plLength)
	{
		var m = EzMsgOf(h, lMsgId);
		var l = m == null ? null : EzOuterList(m);
		if (l == null) return m == null ? -1 : -3;
		if (plLength != null) *plLength = l.L.Count;
		return EzOut(psValue, string.Join(EzStr(sDelimiter), l.L.Select(EzText)));
	}

	internal unsafe static short EZGEM_SendMsg(int h, int lMsgId)
	{ var m = EzMsgOf(h, lMsgId); return (short)(m == null ? -1 : EzSend(EzG(h), m.S, m.F, m.W != 0, m.Body.ToArray())); }

	internal unsafe static int EZGEM_ResetMsgReceived(int h, int lMsgId)
	{ var m = EzMsgOf(h, lMsgId); if (m == null) return -1; m.Errs.Clear(); return 0; }

	// ---- variables, events, alarms, remote commands ----

	internal unsafe static int EZGEM_AddSVID(int h, int SVID, sbyte* pszName, sbyte* pszFormat, sbyte* pszUnit) => EzAddVar(h, SVID, 'S');
	internal unsafe static int EZGEM_AddDVID(int h, int DVID, sbyte* pszName, sbyte* pszFormat) => EzAddVar(h, DVID, 'D');
	internal unsafe static int EZGEM_AddECID(int h, int ECID, sbyte* pszName, sbyte* pszUnit, sbyte* pszFormat) => EzAddVar(h, ECID, 'E');
	/// <summary>
	/// This stub keeps only the CEID and links no reports to it. EZGEM_SendEventReport therefore
	/// always sends an empty report list, where a GEM driver sends the reports the host linked to
	/// that CEID.
	/// </summary>
	internal unsafe static int EZGEM_AddCEID(int h, int CEID, sbyte* pszName, sbyte* pszDescription) => EzG(h).Ceids.Add(CEID) ? 0 : -2;

	internal unsafe static int EZGEM_AddALID(int h, int ALID, sbyte* pszName, sbyte* pszALCD)
	{ var g = EzG(h); if (g.Alarms.ContainsKey(ALID)) return -2; g.Alarms[ALID] = EzStr(pszName); return 0; }

	internal unsafe static int EZGEM_AddRemoteCommand(int h, sbyte* pszCommand)
	{ var s = EzStr(pszCommand); return s == "" ? -3 : EzG(h).Commands.Add(s) ? 0 : -2; }

	internal unsafe static int EZGEM_SetSVIDValue(int h, int SVID, sbyte* pszValue) => EzSetVar(h, SVID, 'S', pszValue);
	internal unsafe static int EZGEM_SetVIDValue(int h, int VID, sbyte* pszValue) => EzSetVar(h, VID, '\0', pszValue);
	internal unsafe static short EZGEM_SetECValue(int h, int ECID, sbyte* pszValue) => (short)EzSetVar(h, ECID, 'E', pszValue);

	internal unsafe static short EZGEM_SetECRange(int h, int ECID, sbyte* pszMinValue, sbyte* pszMaxValue)
	{
		if (!EzG(h).Vars.TryGetValue(ECID, out var v) || v.Kind != 'E') return -1;
		if (!double.TryParse(EzStr(pszMinValue), out double lo) || !double.TryParse(EzStr(pszMaxValue), out double hi) || lo > hi) return -3;
		v.Min = lo; v.Max = hi;
		return 0;
	}

	// S6F11 W <L[3] <U4 DATAID> <U4 CEID> <L[0]>>
	internal unsafe static short EZGEM_SendEventReport(int h, int CEID)
	{ var g = EzG(h); return (short)(g.Ceids.Contains(CEID) ? EzSend(g, 6, 11, true, EzL(EzU(++g.DataId), EzU(CEID), EzL())) : -1); }

	// S5F1 W <L[3] <B ALCD> <U4 ALID> <A ALTX>>
	internal unsafe static short EZGEM_SendAlarmReport(int h, int ALID, short ALCD)
	{
		var g = EzG(h);
		return (short)(g.Alarms.TryGetValue(ALID, out var name) ? EzSend(g, 5, 1, true, EzL(EzB((byte)ALCD), EzU(ALID), EzA(name))) : -1);
	}

	internal unsafe static void EZGEM_SetRemoteCommandErrorCode(int h, int lMsgId, sbyte* szCommand, short nParamIndex, short nErrorCode)
		=> EzAddError(h, lMsgId, EzA(EzStr(szCommand)), EzU(nParamIndex), EzU(nErrorCode));
	internal unsafe static short EZGEM_ReplyRemoteCommand(int h, int lMsgId, short HCACK) => (short)EzReply(h, lMsgId, m => EzAck(m, HCACK));
	internal unsafe static short EZGEM_ReplyHostSetECID(int h, int lMsgId, short EAC) => (short)EzReply(h, lMsgId, m => EzB((byte)EAC));

	// ---- E87 load ports and carriers ----

	internal unsafe static int EZGEM_SetLoadPort(int h, int nPortID, int nTransferState, int nAccessMode, sbyte* strLocationName, sbyte* strCarrierID)
	{
		if (nPortID <= 0) return -3;
		var g = EzG(h);
		string id = nPortID.ToString(), loc = EzStr(strLocationName), cid = EzStr(strCarrierID);
		var p = EzFind(g, "LoadPort", id) ?? EzNew(g, "LoadPort", id);
		p.A["TransferState"] = nTransferState.ToString(); p.A["AccessMode"] = nAccessMode.ToString(); p.A["LocationName"] = loc;
		if (loc != "" && EzFind(g, "CarrierLoc", loc) == null) EzNew(g, "CarrierLoc", loc);
		return cid == "" ? 0 : EzAtPort(g, nPortID, cid, out _);
	}

	internal unsafe static int EZGEM_SetTransferState(int h, int nPortID, int nTransferState) => EzPortSet(h, nPortID, "TransferState", nTransferState);
	internal unsafe static int EZGEM_SetDoorState(int h, int nPortID, int nState) => EzPortSet(h, nPortID, "DoorState", nState);
	internal unsafe static int EZGEM_SetDockState(int h, int nPortID, int nState) => EzPortSet(h, nPortID, "DockState", nState);
	internal unsafe static int EZGEM_SetClampState(int h, int nPortID, int nState) => EzPortSet(h, nPortID, "ClampState", nState);
	internal unsafe static int EZGEM_SetLoadPortAccessMode(int h, int nPortID, int nMode) => EzPortSet(h, nPortID, "AccessMode", nMode);
	internal unsafe static int EZGEM_SetCarrierArrived(int h, int nPortID) => EzPortSet(h, nPortID, "CarrierPresent", 1);

	internal unsafe static int EZGEM_SetCarrierRemoved(int h, int nPortID)
	{
		if (EzPortSet(h, nPortID, "CarrierPresent", 0) != 0) return -1;
		var g = EzG(h); var cid = EzFind(g, "LoadPort", nPortID.ToString()).A["CarrierID"];
		if (cid != "") { g.Objs.RemoveAll(o => o.T == "Carrier" && o.Id == cid); EzUnlink(g, "CarrierID", cid); }
		return 0;
	}

	internal unsafe static int EZGEM_SetCarrierAccessState(int h, int nPortID, int nState, sbyte* strCarrierID)
		=> EzCarrierSet(h, nPortID, strCarrierID, "AccessState", nState);
	internal unsafe static int EZGEM_SetCarrierIDRead(int h, int nPortID, sbyte* strCarrierID, int nResult)
		=> EzCarrierSet(h, nPortID, strCarrierID, "IDReadResult", nResult);
	internal unsafe static int EZGEM_SetCarrierIDStatus(int h, int nPortID, sbyte* strCarrierID, int nStatus)
		=> EzCarrierSet(h, nPortID, strCarrierID, "IDStatus", nStatus);
	internal unsafe static int EZGEM_SetSlotMapRead(int h, int nPortID, sbyte* strCarrierID, sbyte* strSlotMap, int nResult)
		=> EzCarrierSet(h, nPortID, strCarrierID, "SlotMap", EzStr(strSlotMap), "SlotMapReadResult", nResult);
	internal unsafe static int EZGEM_SetSlotMapStatus(int h, int nPortID, sbyte* strCarrierID, int nStatus)
		=> EzCarrierSet(h, nPortID, strCarrierID, "SlotMapStatus", nStatus);

	internal unsafe static int EZGEM_CreateCarrierLoc(int h, sbyte* szLocationID) => EzCreate(h, "CarrierLoc", szLocationID);

	internal unsafe static int EZGEM_SetCarrierMove(int h, sbyte* szCarrierID, sbyte* szLocationID)
	{
		var g = EzG(h);
		var c = EzFind(g, "Carrier", EzStr(szCarrierID)); var l = EzFind(g, "CarrierLoc", EzStr(szLocationID));
		if (c == null || l == null) return -1;
		EzUnlink(g, "CarrierID", c.Id);
		l.A["CarrierID"] = c.Id;
		var p = g.Objs.Find(o => o.T == "LoadPort" && o.A["LocationName"] == l.Id);
		if (p != null) p.A["CarrierID"] = c.Id;
		c.A["PortID"] = p?.Id ?? "";
		return EzSetIn(g, c, "LocationID", l.Id);
	}

	internal unsafe static int EZGEM_DeleteCarrier(int h, sbyte* sCarrierID) => EzDelete(h, "Carrier", sCarrierID, false);
	internal unsafe static int EZGEM_DeleteAllCarrier(int h) => EzDelete(h, "Carrier", null, true);
	internal unsafe static int EZGEM_GetCarrierCount(int h) => EzCount(h, "Carrier");
	internal unsafe static int EZGEM_GetCarrierLocCount(int h) => EzCount(h, "CarrierLoc");

	internal unsafe static int EZGEM_SetCarrierActionErrorCode(int h, int lMsgId, int nErrorCode, sbyte* strErrorText)
		=> EzAddError(h, lMsgId, EzU(nErrorCode), EzA(EzStr(strErrorText)));
	internal unsafe static int EZGEM_ReplyCarrierAction(int h, int lMsgId, int CAACK) => EzReply(h, lMsgId, m => EzAck(m, CAACK));

	// ---- E40 process jobs ----

	internal unsafe static int EZGEM_CreatePrJob(int h, sbyte* sPrJobID, int nAutoStart, sbyte* sCarrierList, sbyte* sSlotList, sbyte* sPPID)
		=> EzCreate(h, "ProcessJob", sPrJobID, "AutoStart", nAutoStart, "CarrierList", EzStr(sCarrierList), "SlotList", EzStr(sSlotList), "PPID", EzStr(sPPID));

	// Parameters are kept as "name=value" entries joined with ','; a job with one has recipe method 2.
	internal unsafe static int EZGEM_AddPrJobParam(int h, sbyte* sPrJobID, sbyte* sParamName, sbyte* sParamVal)
	{
		string id = EzStr(sPrJobID), name = EzStr(sParamName);
		var j = EzFind(EzG(h), "ProcessJob", id);
		if (j == null) return -1;
		if (name == "") return -3;
		j.A["RecipeMethod"] = "2";
		return EzAppend(h, "ProcessJob", id, "Params", name + "=" + EzStr(sParamVal));
	}

	internal unsafe static int EZGEM_GetPrJobRecipeMethod(int h, sbyte* szPrJobID, int* pnRecipeMethod) => EzGetNum(h, "ProcessJob", szPrJobID, "RecipeMethod", pnRecipeMethod);
	internal unsafe static int EZGEM_GetPrJobState(int h, sbyte* szPrJobID, int* pnPrJobState) => EzGetNum(h, "ProcessJob", szPrJobID, "State", pnPrJobState);
	internal unsafe static int EZGEM_SetPrJobState(int h, sbyte* szPrJobID, int nPrJobState) => EzSetState(h, "ProcessJob", szPrJobID, "State", nPrJobState);
	internal unsafe static int EZGEM_DeletePrJob(int h, sbyte* szPrJobID) => EzDelete(h, "ProcessJob", szPrJobID, false);
	internal unsafe static int EZGEM_DeleteAllPrJob(int h) => EzDelete(h, "ProcessJob", null, true);
	internal unsafe static int EZGEM_GetPrJobCount(int h) => EzCount(h, "ProcessJob");

	internal unsafe static int EZGEM_GetHostSetPrJobCount(int h, int lMsgId)
	{ var m = EzMsgOf(h, lMsgId); return m == null ? -1 : EzOuterList(m)?.L.Count ?? 0; }

	internal unsafe static int EZGEM_SetPrJobErrorCode(int h, int lMsgId, sbyte* szPrJobID, int nErrorCode, sbyte* szErrorText)
		=> EzAddError(h, lMsgId, EzA(EzStr(szPrJobID)), EzU(nErrorCode), EzA(EzStr(szErrorText)));
	internal unsafe static int EZGEM_ReplyHostSetPrJob(int h, int lMsgId) => EzJobAck(h, lMsgId);
	internal unsafe static int EZGEM_ReplyPrJobCommand(int h, int lMsgId) => EzJobAck(h, lMsgId);

	// ---- E94 control jobs ----

	internal unsafe static int EZGEM_CreateCtrlJob(int h, sbyte* sCtrlJobID, sbyte* sPrJobList, int nAutoStat)
		=> EzCreate(h, "ControlJob", sCtrlJobID, "PRJobList", EzStr(sPrJobList), "AutoStart", nAutoStat);

	private static int EzListCount(string list) => list.Split(',').Count(s => s.Trim() != "");

	internal unsafe static int EZGEM_GetCtrlJobInfo(int h, sbyte* szCtrlJobID, int* pnPrJobCount, int* pnAutoStart)
	{
		var j = EzFind(EzG(h), "ControlJob", EzStr(szCtrlJobID));
		if (j == null) return -1;
		if (pnPrJobCount != null) *pnPrJobCount = EzListCount(j.A["PRJobList"]);
		if (pnAutoStart != null) *pnAutoStart = EzNum(j.A["AutoStart"]);
		return 0;
	}

	// Appends one entry to a job's comma-separated list attribute.
	private static int EzAppend(int h, string t, string jobId, string attr, string entry)
	{ var j = EzFind(EzG(h), t, jobId); if (j == null) return -1; j.A[attr] += (j.A[attr] == "" ? "" : ",") + entry; return 0; }

	internal unsafe static int EZGEM_AddCtrlJobCarrierInputSpec(int h, sbyte* szCtrlJobID, sbyte* szCarrierID)
	{ var c = EzStr(szCarrierID); return c == "" ? -3 : EzAppend(h, "ControlJob", EzStr(szCtrlJobID), "CarrierInputSpec", c); }

	// One map entry "SRC[1 2]>DST[1 2]" (commas in the slot lists become spaces; entries are joined with ',').
	internal unsafe static int EZGEM_AddCtrlJobMtrlOutSpec(int h, sbyte* szCtrlJobID, sbyte* szSrcCarrierID, sbyte* szSrcSlotList, sbyte* szDestCarrierID, sbyte* szDestSlotList)
	{
		string src = EzStr(szSrcCarrierID), dst = EzStr(szDestCarrierID);
		if (src == "" || dst == "") return -3;
		string entry = src + "[" + EzStr(szSrcSlotList).Replace(',', ' ') + "]>" + dst + "[" + EzStr(szDestSlotList).Replace(',', ' ') + "]";
		return EzAppend(h, "ControlJob", EzStr(szCtrlJobID), "MtrlOutSpec", entry);
	}

	internal unsafe static int EZGEM_GetCtrlJobMtrlOutMapCount(int h, sbyte* szCtrlJobID, int* pnMtrlOutMapCount)
	{
		var j = EzFind(EzG(h), "ControlJob", EzStr(szCtrlJobID));
		if (j == null) return -1;
		if (pnMtrlOutMapCount != null) *pnMtrlOutMapCount = EzListCount(j.A["MtrlOutSpec"]);
		return 0;
	}

	internal unsafe static int EZGEM_GetCtrlJobState(int h, sbyte* szCtrlJobID, int* pnState) => EzGetNum(h, "ControlJob", szCtrlJobID, "State", pnState);
	internal unsafe static int EZGEM_SetCtrlJobState(int h, sbyte* szCtrlJobID, int nState) => EzSetState(h, "ControlJob", szCtrlJobID, "State", nState);
	internal unsafe static int EZGEM_DeleteCtrlJob(int h, sbyte* szCtrlJobID) => EzDelete(h, "ControlJob", szCtrlJobID, false);
	internal unsafe static int EZGEM_DeleteAllCtrlJob(int h) => EzDelete(h, "ControlJob", null, true);
	internal unsafe static int EZGEM_GetCtrlJobCount(int h) => EzCount(h, "ControlJob");
	internal unsafe static int EZGEM_ReplyCtrlJob(int h, int lMsgId) => EzJobAck(h, lMsgId);
	internal unsafe static int EZGEM_ReplyCtrlJobCommand(int h, int lMsgId) => EzJobAck(h, lMsgId);

	// ---- E90 substrates ----

	internal unsafe static int EZGEM_CreateSubstrate(int h, sbyte* sSubstID) => EzCreate(h, "Substrate", sSubstID);
	internal unsafe static int EZGEM_CreateSubstLoc(int h, sbyte* sLocID) => EzCreate(h, "SubstLoc", sLocID);
	internal unsafe static int EZGEM_CreateSubstBatchLoc(int h, sbyte* sBatchLocID) => EzCreate(h, "SubstBatchLoc", sBatchLocID);
	internal unsafe static int EZGEM_GetSubstrateCount(int h) => EzCount(h, "Substrate");
	internal unsafe static int EZGEM_GetSubstLocCount(int h) => EzCount(h, "SubstLoc");
	internal unsafe static int EZGEM_GetSubstBatchLocCount(int h) => EzCount(h, "SubstBatchLoc");
	internal unsafe static int EZGEM_DeleteSubstrate(int h, sbyte* sSubstID) => EzDelete(h, "Substrate", sSubstID, false);
	internal unsafe static int EZGEM_DeleteAllSubstrate(int h) => EzDelete(h, "Substrate", null, true);

	internal unsafe static int EZGEM_GetSubstrateState(int h, sbyte* sSubstID, int* pnTranState, int* pnProcState, int* pnReadState)
	{
		if (EzGetNum(h, "Substrate", sSubstID, "TransportState", pnTranState) != 0) return -1;
		EzGetNum(h, "Substrate", sSubstID, "ProcessingState", pnProcState);
		return EzGetNum(h, "Substrate", sSubstID, "ReadState", pnReadState);
	}

	internal unsafe static int EZGEM_SetSubstrateMove(int h, sbyte* sSubstID, sbyte* sToLocID, int nTransferState)
	{
		var g = EzG(h);
		var s = EzFind(g, "Substrate", EzStr(sSubstID)); var l = EzFindLoc(g, EzStr(sToLocID));
		if (s == null || l == null) return -1;
		EzPlace(g, s, l, nTransferState, "");
		return 0;
	}

	// psaSubstList: nCount 4-byte handles of strings that Module1.HeldStrings keeps (CString::AllocSysString).
	internal unsafe static int EZGEM_SetSubstBatchMove(int h, int nCount, char** psaSubstList, sbyte* sBatchLocID, int nStartPosInBatch, int nTransState)
	{
		if (nCount < 0 || (nCount > 0 && psaSubstList == null)) return -3;
		var g = EzG(h); var l = EzFind(g, "SubstBatchLoc", EzStr(sBatchLocID));
		if (l == null) return -1;
		var subs = new List<EzObj>();
		for (int i = 0; i < nCount; i++)
		{
			HeldStrings.TryGetValue(((int*)psaSubstList)[i], out var id);
			var s = EzFind(g, "Substrate", id ?? "");
			if (s == null) return -1;
			subs.Add(s);
		}
		for (int i = 0; i < subs.Count; i++) EzPlace(g, subs[i], l, nTransState, (nStartPosInBatch + i).ToString());
		return 0;
	}

	internal unsafe static int EZGEM_SetSubstTranState(int h, sbyte* sSubstID, int nTranState) => EzSetState(h, "Substrate", sSubstID, "TransportState", nTranState);
	internal unsafe static int EZGEM_SetSubstProcState(int h, sbyte* sSubstID, int nProcState) => EzSetState(h, "Substrate", sSubstID, "ProcessingState", nProcState);
	internal unsafe static int EZGEM_SetSubstReadState(int h, sbyte* sSubstID, int nReadState) => EzSetState(h, "Substrate", sSubstID, "ReadState", nReadState);

	internal unsafe static int EZGEM_SetSubstIDRead(int h, sbyte* sSubstID, sbyte* sReadID, int nReadResult)
	{
		var g = EzG(h);
		return EzSetIn(g, EzFind(g, "Substrate", EzStr(sSubstID)), "ReadID", EzStr(sReadID), "ReadState", nReadResult);
	}

	internal unsafe static int EZGEM_SetSubstLocState(int h, sbyte* sLocID, int nLocState)
	{ var g = EzG(h); return EzSetIn(g, EzFindLoc(g, EzStr(sLocID)), "State", nLocState); }

	// <L[2] <B RetCode> <L[n] error codes set for the message, then <L[2] <U4 ErrCode> <A ErrText>> when ErrCode isn't 0>>
	internal unsafe static int EZGEM_ReplySubstAction(int h, int lMsgId, int nRetCode, int nErrCode, sbyte* szErrText)
	{
		var err = nErrCode == 0 ? new EzItem[0] : new[] { EzL(EzU(nErrCode), EzA(EzStr(szErrText))) };
		return EzReply(h, lMsgId, m => EzAck(m, nRetCode, err));
	}

	// ---- E39 objects ----

	internal unsafe static int EZGEM_GetObjectList(int h, sbyte* sObjType, char** psObjList)
	{
		var t = EzStr(sObjType);
		return EzTypes.ContainsKey(t) ? EzOut(psObjList, string.Join(",", EzG(h).Objs.Where(o => o.T == t).Select(o => o.Id))) : -1;
	}

	internal unsafe static int EZGEM_GetAttrName(int h, sbyte* sObjType, char** psAttrNameList)
	{
		var t = EzStr(sObjType);
		return EzTypes.ContainsKey(t) ? EzOut(psAttrNameList, string.Join(",", EzTypes[t].Split(',').Select(a => a.Split('=')[0]))) : -1;
	}

	internal unsafe static int EZGEM_GetAttrData(int h, sbyte* sObjType, sbyte* sObjID, sbyte* sAttrName, char** psAttrData)
	{
		var o = EzFind(EzG(h), EzStr(sObjType), EzStr(sObjID));
		if (o == null) return -1;
		return o.A.TryGetValue(EzStr(sAttrName), out var v) ? EzOut(psAttrData, v) : -3;
	}

	internal unsafe static int EZGEM_SetAttrData(int h, sbyte* sObjType, sbyte* sObjID, sbyte* sAttrName, sbyte* sNewVal)
	{
		var o = EzFind(EzG(h), EzStr(sObjType), EzStr(sObjID));
		var a = EzStr(sAttrName);
		if (o == null) return -1;
		if (!o.A.ContainsKey(a)) return -3;
		o.A[a] = EzStr(sNewVal);
		return 0;
	}
}
