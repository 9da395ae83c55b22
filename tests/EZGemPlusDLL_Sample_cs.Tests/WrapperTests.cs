/*
 * Exercises the EZGemPlus wrapper functions through raw pointers, with one fact per area: SECS-II
 * message building, GEM variables, reports and spooling, E87 carriers, E40 process jobs, E94
 * control jobs, E90 substrates and E39 object attributes. Each fact builds its own EZGemPlus on
 * the stack through Open, which must run before any other call. Results are checked through return
 * codes, through attribute text read back with GetAttrData, and through the newest SECS-II log
 * line. The codes seen are 0 for success, -1 for an unknown id, -2 for a duplicate, and -3 for
 * empty or rejected input.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Xunit;
using static Module1;
using static Xunit.Assert;

// The EZGemPlus wrapper members over the driver stand-in: results read back through the wrapper and the SECS-II log.
public unsafe class WrapperTests
{
	/// <summary>
	/// xUnit creates a new instance for every fact, so each test writes its log into its own random
	/// directory and never sees another test's lines.
	/// </summary>
	readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

	string LogPath => Path.Combine(dir, "secs.log");

	/// <summary>
	/// The file is re-read on every access, so a test sees every message sent so far; a missing
	/// file reads as no lines.
	/// </summary>
	string[] Log => File.Exists(LogPath) ? File.ReadAllLines(LogPath) : new string[0];

	/// <summary>
	/// Only the newest line is compared, so a reply can be checked right after it is sent without
	/// counting earlier traffic.
	/// </summary>
	void Sent(string line) => Equal(line, Log.Last());

	/// <summary>
	/// Copies the text as ANSI into unmanaged memory, the narrow form the wrapper takes as sbyte*.
	/// </summary>
	static sbyte* S(string s) => (sbyte*)Marshal.StringToHGlobalAnsi(s);

	/// <summary>
	/// The text is copied into a managed string before the BSTR is freed, so each returned pointer
	/// must pass through here exactly once.
	/// </summary>
	static string Bstr(char* p) { string s = Marshal.PtrToStringBSTR((IntPtr)p); Marshal.FreeBSTR((IntPtr)p); return s; }

	// Constructs the wrapper, logs SECS-II to the temp folder and starts it unless told not to.
	void Open(EZGemPlus* g, bool start = true)
	{
		GemConstruct(g);
		// The log file is set before GemStart, so messages sent during start, such as spooled
		// reports, are captured too.
		GemSetLogFile(g, S(LogPath), 1);
		if (start) GemStart(g);
	}

	/// <summary>
	/// Fails the test unless the call returns 0; for example, after SetLoadPort on port 2 with
	/// CAR2, asking for Carrier CAR2 PortID gives "2".
	/// </summary>
	static string Attr(EZGemPlus* g, string type, string id, string attr)
	{
		char* p = null;
		Equal(0, GetAttrData(g, S(type), S(id), S(attr), &p));
		return Bstr(p);
	}

	[Fact]
	public void SecsMessageIsBuiltSentRepliedAndClosed()
	{
		EZGemPlus g; Open(&g);
		// The returned id addresses this S1F3 (wait bit set) in every later item call, and the
		// message stays queued until GemCloseMsg.
		int id = GemCreateMsg(&g, 1, 3, 1);
		byte* two = stackalloc byte[] { 1, 2 };
		string file = Path.Combine(dir, "data.bin");
		File.WriteAllBytes(file, new byte[] { 0xAA, 0xBB, 0xCC });
		GemOpenListItem(&g, id);
		GemAddAsciiItem(&g, id, S("LOT1"), 4);
		GemAddByteItem(&g, id, two, 2);
		// A second open nests a list inside the first, so the open depth is 2 until the inner list
		// closes.
		GemOpenListItem(&g, id);
		GemAddAsciiItem(&g, id, S("X"), 1);
		Equal(2, GemGetListItemOpen(&g, id));
		GemCloseListItem(&g, id);
		Equal(0, GemAddFileBinaryItem(&g, id, S(file)));
		Equal(-3, GemAddFileBinaryItem(&g, id, S(file + ".missing")));
		GemCloseListItem(&g, id);
		Equal(0, GemGetListItemOpen(&g, id));
		// With no list left open, a further close returns -3; an unknown message id such as 99
		// gives -1.
		Equal(-3, GemCloseListItem(&g, id));
		Equal(-1, GemAddAsciiItem(&g, 99, S("A"), 1));

		short s, f, w; int len;
		Equal(0, GemGetMsgInfo(&g, id, &s, &f, &w, &len));
		// The 22 bytes follow from two-byte item headers: outer list 2, "LOT1" 2+4, two bytes 2+2,
		// inner list 2, "X" 2+1, file bytes 2+3, for 2+6+4+2+3+5=22.
		Equal("1 3 1 22", $"{s} {f} {w} {len}");
		char* text; int n;
		// Top-level children are joined by the separator, with ASCII values bare and the others in
		// SML form; n counts the four children.
		Equal(0, GemGetListChildItem(&g, id, S("|"), &text, &n));
		Equal("LOT1|<B 0x01 0x02>|<L[1] <A \"X\">>|<B 0xAA 0xBB 0xCC>", Bstr(text));
		Equal(4, n);

		Equal(0, GemSendMsg(&g, id));
		Equal("S1F3 W <L[4] <A \"LOT1\"> <B 0x01 0x02> <L[1] <A \"X\">> <B 0xAA 0xBB 0xCC>>", Log.Single());
		// The reply takes the next id (2) and is S1F4 with no wait bit and an empty body.
		int reply = GemCreateReplyMsg(&g, id);
		GemGetMsgInfo(&g, reply, &s, &f, &w, &len);
		Equal("2 1 4 0 0", $"{reply} {s} {f} {w} {len}");
		Equal(-1, GemCreateReplyMsg(&g, 99));
		Equal(2, GemGetMsgQueSize(&g));
		// Closing removes the message from the queue, so the size drops from 2 to 1 and a second
		// close returns -1.
		Equal(0, GemCloseMsg(&g, id));
		Equal(-1, GemCloseMsg(&g, id));
		Equal(1, GemGetMsgQueSize(&g));
	}

	[Fact]
	public void GemVariablesReportsRepliesAndSpool()
	{
		// Kept stopped, so the reports below are spooled instead of logged.
		EZGemPlus g; Open(&g, start: false);
		Equal(0, GemAddSVID(&g, 100, S("Temp"), S("U4"), S("C")));
		// A second SVID with the same id returns -2.
		Equal(-2, GemAddSVID(&g, 100, S(""), S(""), S("")));
		Equal(0, GemSetSVIDValue(&g, 100, S("25")));
		Equal(-1, GemSetSVIDValue(&g, 101, S("25")));
		GemAddDVID(&g, 200, S("Lot"), S("A"));
		Equal(0, GemSetVIDValue(&g, 200, S("LOT1")));
		Equal(-1, GemSetVIDValue(&g, 201, S("LOT1")));
		GemAddECID(&g, 300, S("Timeout"), S("s"), S("U4"));
		Equal(-1, GemSetECRange(&g, 301, S("1"), S("10")));
		Equal(0, GemSetECRange(&g, 300, S("1"), S("10")));
		Equal(0, GemSetECValue(&g, 300, S("10")));
		// The range 1..10 includes 10, and 11 is refused with -3.
		Equal(-3, GemSetECValue(&g, 300, S("11")));

		// Reports for a CEID or ALID not yet defined return -1 and are not spooled.
		Equal(-1, GemSendEventReport(&g, 1004));
		Equal(-1, GemSendAlarmReport(&g, 4001, 228));
		GemAddCEID(&g, 1004, S("Event"), S(""));
		GemAddALID(&g, 4001, S("Door open"), S("1"));
		// Of the three reports below only two are kept; the log shows the first event and then the
		// alarm, so the third report is the one dropped.
		GemSetMaxSpoolCount(&g, 2);
		GemSendEventReport(&g, 1004);
		GemSendAlarmReport(&g, 4001, 228);
		GemSendEventReport(&g, 1004);
		Equal(2, GemGetSpoolCount(&g));
		Empty(Log);
		// Each start then sends one spooled message, so sending both needs a stop and a second
		// start.
		GemSetMaxSpoolTransmitCount(&g, 1);
		GemStart(&g);
		Equal(new[] { "S6F11 W <L[3] <U4 1> <U4 1004> <L[0]>>" }, Log);
		Equal(1, GemGetSpoolCount(&g));
		GemStop(&g);
		GemStart(&g);
		// The alarm code 228 appears as the byte 0xE4.
		Sent("S5F1 W <L[3] <B 0xE4> <U4 4001> <A \"Door open\">>");
		Equal(0, GemGetSpoolCount(&g));

		Equal(0, GemAddRemoteCommand(&g, S("START")));
		// A duplicate command returns -2 and an empty name returns -3.
		Equal(-2, GemAddRemoteCommand(&g, S("START")));
		Equal(-3, GemAddRemoteCommand(&g, S("")));
		int rcmd = GemCreateMsg(&g, 2, 41, 1);
		// The error recorded for START (1 and 3) is listed in the S2F42 reply, whose ack byte is
		// the 3 passed to GemReplyRemoteCommand.
		SetRemoteCommandErrorCode(&g, rcmd, S("START"), 1, 3);
		GemReplyRemoteCommand(&g, rcmd, 3);
		Sent("S2F42 <L[2] <B 0x03> <L[1] <L[3] <A \"START\"> <U4 1> <U4 3>>>>");
		// After the reset, the same message id replies with an empty error list.
		Equal(0, ResetMsgReceived(&g, rcmd));
		GemReplyRemoteCommand(&g, rcmd, 0);
		Sent("S2F42 <L[2] <B 0x00> <L[0]>>");
		Equal(-1, GemReplyRemoteCommand(&g, 99, 0));
		// The S2F15 reply is S2F16, carrying the given code as a single byte.
		GemReplyHostSetECID(&g, GemCreateMsg(&g, 2, 15, 1), 1);
		Sent("S2F16 <B 0x01>");
	}

	[Fact]
	public void E87CarriersAtPortsAndLocations()
	{
		EZGemPlus g; Open(&g);
		// Port 0 is refused with -3.
		Equal(-3, SetLoadPort(&g, 0, 1, 0, S("LP0"), S("")));
		SetLoadPort(&g, 1, 1, 0, S("LP1"), S(""));
		// Passing a carrier ID here creates carrier CAR2 placed at port 2.
		SetLoadPort(&g, 2, 1, 0, S("LP2"), S("CAR2"));
		Equal("2", Attr(&g, "Carrier", "CAR2", "PortID"));
		Equal(0, CreateCarrierLoc(&g, S("BUF1")));
		Equal(-2, CreateCarrierLoc(&g, S("BUF1")));
		// Load ports count as carrier locations: LP1 and LP2 plus BUF1 make 3.
		Equal(3, GetCarrierLocCount(&g));

		// Reading an ID at a port creates that carrier, records it on the port and logs an S6F11.
		Equal(0, SetCarrierIDRead(&g, 1, S("CAR1"), 0));
		Sent("S6F11 W <L[4] <A \"Carrier\"> <A \"CAR1\"> <A \"IDReadResult\"> <A \"0\">>");
		Equal("CAR1", Attr(&g, "LoadPort", "1", "CarrierID"));
		Equal(-1, SetCarrierIDRead(&g, 9, S("CAR9"), 0));
		Equal(-3, SetCarrierIDRead(&g, 1, S(""), 0));
		SetCarrierAccessState(&g, 1, 1, S("CAR1"));
		SetSlotMapRead(&g, 1, S("CAR1"), S("1100"), 0);
		Equal("1", Attr(&g, "Carrier", "CAR1", "AccessState"));
		Equal("1100", Attr(&g, "Carrier", "CAR1", "SlotMap"));
		// CAR1 from the ID read plus CAR2 from SetLoadPort make 2.
		Equal(2, GetCarrierCount(&g));

		// A move updates both the carrier and the destination, and clears the carrier from LP1.
		Equal(0, SetCarrierMove(&g, S("CAR1"), S("BUF1")));
		Equal("BUF1", Attr(&g, "Carrier", "CAR1", "LocationID"));
		Equal("CAR1", Attr(&g, "CarrierLoc", "BUF1", "CarrierID"));
		Equal("", Attr(&g, "CarrierLoc", "LP1", "CarrierID"));
		Equal(-1, SetCarrierMove(&g, S("NONE"), S("BUF1")));
		Equal(-1, SetCarrierMove(&g, S("CAR1"), S("NOWHERE")));

		int action = GemCreateMsg(&g, 3, 17, 1);
		Equal(0, SetCarrierActionErrorCode(&g, action, 2, S("busy")));
		Equal(-1, SetCarrierActionErrorCode(&g, 99, 2, S("busy")));
		// The S3F17 reply is S3F18, with the ack byte 1 and the recorded error code and text.
		ReplyCarrierAction(&g, action, 1);
		Sent("S3F18 <L[2] <B 0x01> <L[1] <L[2] <U4 2> <A \"busy\">>>>");

		Equal(0, DeleteCarrier(&g, S("CAR1")));
		Equal(-1, DeleteCarrier(&g, S("CAR1")));
		Equal(1, GetCarrierCount(&g));
		// Deleting all carriers also clears CarrierID on the port that held CAR2.
		DeleteAllCarrier(&g);
		Equal(0, GetCarrierCount(&g));
		Equal("", Attr(&g, "LoadPort", "2", "CarrierID"));
	}

	[Fact]
	public void E40ProcessJobs()
	{
		EZGemPlus g; Open(&g);
		Equal(0, CreatePrJob(&g, S("PJ1"), 1, S("CAR1"), S("1,2"), S("RCP")));
		Equal(-2, CreatePrJob(&g, S("PJ1"), 1, S(""), S(""), S("")));
		Equal(-3, CreatePrJob(&g, S(""), 1, S(""), S(""), S("")));
		int method, state;
		// The recipe method reads 1 here, and 2 once a parameter has been added to the job.
		GetPrJobRecipeMethod(&g, S("PJ1"), &method);
		Equal(1, method);
		Equal(0, AddPrJobParam(&g, S("PJ1"), S("TEMP"), S("350")));
		Equal(-1, AddPrJobParam(&g, S("NONE"), S("TEMP"), S("350")));
		GetPrJobRecipeMethod(&g, S("PJ1"), &method);
		Equal(2, method);
		Equal(0, SetPrJobState(&g, S("PJ1"), 3));
		GetPrJobState(&g, S("PJ1"), &state);
		Equal(3, state);
		Equal(-1, SetPrJobState(&g, S("NONE"), 3));

		// The job IDs placed in the S16F15 body are what GetHostSetPrJobCount counts (2).
		int set = GemCreateMsg(&g, 16, 15, 1);
		GemOpenListItem(&g, set);
		GemAddAsciiItem(&g, set, S("PJ2"), 3);
		GemAddAsciiItem(&g, set, S("PJ3"), 3);
		Equal(2, GetHostSetPrJobCount(&g, set));
		Equal(-1, GetHostSetPrJobCount(&g, 99));
		// With an error recorded for PJ3, the S16F16 reply carries ack 1 and one error entry.
		Equal(0, SetPrJobErrorCode(&g, set, S("PJ3"), 5, S("no recipe")));
		ReplyHostSetPrJob(&g, set);
		Sent("S16F16 <L[2] <B 0x01> <L[1] <L[3] <A \"PJ3\"> <U4 5> <A \"no recipe\">>>>");
		// With no errors recorded, the S16F6 reply has ack 0 and an empty list.
		ReplyPrJobCommand(&g, GemCreateMsg(&g, 16, 5, 1));
		Sent("S16F6 <L[2] <B 0x00> <L[0]>>");
		Equal(-1, ReplyPrJobCommand(&g, 99));

		CreatePrJob(&g, S("PJ2"), 0, S("CAR1"), S("3"), S("RCP"));
		Equal(2, GetPrJobCount(&g));
		Equal(0, DeletePrJob(&g, S("PJ1")));
		Equal(-1, DeletePrJob(&g, S("PJ1")));
		Equal(1, GetPrJobCount(&g));
		DeleteAllPrJob(&g);
		Equal(0, GetPrJobCount(&g));
	}

	[Fact]
	public void E94ControlJobs()
	{
		EZGemPlus g; Open(&g);
		// The comma-separated list gives a count of 2, and the last argument reads back as the
		// auto flag.
		Equal(0, CreateCtrlJob(&g, S("CJ1"), S("PJ1,PJ2"), 1));
		Equal(-2, CreateCtrlJob(&g, S("CJ1"), S("PJ1"), 1));
		Equal(-3, CreateCtrlJob(&g, S(""), S("PJ1"), 1));
		int count, auto, state;
		Equal(0, GetCtrlJobInfo(&g, S("CJ1"), &count, &auto));
		Equal((2, 1), (count, auto));
		Equal(-1, GetCtrlJobInfo(&g, S("NONE"), &count, &auto));

		Equal(0, AddCtrlJobCarrierInputSpec(&g, S("CJ1"), S("CAR1")));
		Equal(-3, AddCtrlJobCarrierInputSpec(&g, S("CJ1"), S("")));
		Equal(-1, AddCtrlJobCarrierInputSpec(&g, S("NONE"), S("CAR1")));
		Equal("CAR1", Attr(&g, "ControlJob", "CJ1", "CarrierInputSpec"));
		// Each call adds one entry to the output map, so two calls give a count of 2.
		AddCtrlJobMtrlOutSpec(&g, S("CJ1"), S("CAR1"), S("1,2"), S("CAR2"), S("1,2"));
		AddCtrlJobMtrlOutSpec(&g, S("CJ1"), S("CAR1"), S("3"), S("CAR3"), S("1"));
		Equal(-1, AddCtrlJobMtrlOutSpec(&g, S("NONE"), S("CAR1"), S("3"), S("CAR3"), S("1")));
		Equal(0, GetCtrlJobMtrlOutMapCount(&g, S("CJ1"), &count));
		Equal(2, count);

		Equal(0, SetCtrlJobState(&g, S("CJ1"), 2));
		GetCtrlJobState(&g, S("CJ1"), &state);
		Equal(2, state);
		Equal(-1, SetCtrlJobState(&g, S("NONE"), 2));
		// The S14F9 reply is S14F10 and the S16F27 reply is S16F28, both with ack 0 and no errors.
		ReplyCtrlJob(&g, GemCreateMsg(&g, 14, 9, 1));
		Sent("S14F10 <L[2] <B 0x00> <L[0]>>");
		ReplyCtrlJobCommand(&g, GemCreateMsg(&g, 16, 27, 1));
		Sent("S16F28 <L[2] <B 0x00> <L[0]>>");
		Equal(-1, ReplyCtrlJob(&g, 99));

		CreateCtrlJob(&g, S("CJ2"), S("PJ3"), 0);
		Equal(2, GetCtrlJobCount(&g));
		Equal(0, DeleteCtrlJob(&g, S("CJ1")));
		Equal(-1, DeleteCtrlJob(&g, S("CJ1")));
		DeleteAllCtrlJob(&g);
		Equal(0, GetCtrlJobCount(&g));
	}

	[Fact]
	public void E90SubstratesMoveSingleAndInBatches()
	{
		EZGemPlus g; Open(&g);
		Equal(0, CreateSubstLoc(&g, S("PM1")));
		Equal(-2, CreateSubstLoc(&g, S("PM1")));
		Equal(-3, CreateSubstBatchLoc(&g, S("")));
		CreateSubstBatchLoc(&g, S("BOAT"));
		foreach (string w in new[] { "W1", "W2", "W3" }) CreateSubstrate(&g, S(w));
		Equal(-2, CreateSubstrate(&g, S("W1")));
		// Plain locations, batch locations and substrates are counted separately.
		Equal((1, 1, 3), (GetSubstLocCount(&g), GetSubstBatchLocCount(&g), GetSubstrateCount(&g)));

		Equal(0, SetSubstrateMove(&g, S("W1"), S("PM1"), 2));
		Equal("W1", Attr(&g, "SubstLoc", "PM1", "SubstID"));
		Equal(-1, SetSubstrateMove(&g, S("NONE"), S("PM1"), 2));
		Equal(-1, SetSubstrateMove(&g, S("W1"), S("NOWHERE"), 2));
		CStringArray a = default;
		Add(&a, S("W1"));
		Add(&a, S("W2"));
		// Batch positions start at the given 5 and advance by one per substrate, so W1 is at 5 and
		// W2 at 6.
		Equal(0, SetSubstBatchMove(&g, 2, &a, S("BOAT"), 5, 3));
		Equal("BOAT", Attr(&g, "Substrate", "W1", "LocationID"));
		Equal("6", Attr(&g, "Substrate", "W2", "BatchPos"));
		Equal("W1,W2", Attr(&g, "SubstBatchLoc", "BOAT", "SubstID"));
		// Moving W1 into the batch empties its old location PM1.
		Equal("", Attr(&g, "SubstLoc", "PM1", "SubstID"));
		// A batch move into PM1, which is not a batch location, returns -1, as does a batch move
		// of the unknown W9.
		Equal(-1, SetSubstBatchMove(&g, 2, &a, S("PM1"), 0, 3));
		CStringArray unknown = default;
		Add(&unknown, S("W9"));
		Equal(-1, SetSubstBatchMove(&g, 1, &unknown, S("BOAT"), 0, 3));

		SetSubstTranState(&g, S("W3"), 1);
		SetSubstProcState(&g, S("W3"), 2);
		// The read state and the ID that was read are both stored on the substrate.
		Equal(0, SetSubstIDRead(&g, S("W3"), S("W3-R"), 4));
		Equal(-1, SetSubstProcState(&g, S("NONE"), 2));
		int tran, proc, read;
		GetSubstrateState(&g, S("W3"), &tran, &proc, &read);
		Equal((1, 2, 4), (tran, proc, read));
		Equal("W3-R", Attr(&g, "Substrate", "W3", "ReadID"));
		Equal(0, SetSubstLocState(&g, S("PM1"), 1));
		Equal(-1, SetSubstLocState(&g, S("NONE"), 1));
		// A location state change is logged as an S6F11 naming the location, the attribute and its
		// new value.
		Sent("S6F11 W <L[4] <A \"SubstLoc\"> <A \"PM1\"> <A \"State\"> <A \"1\">>");
		// The S2F49 reply is S2F50 with ack 1 and the given error code and text.
		ReplySubstAction(&g, GemCreateMsg(&g, 2, 49, 1), 1, 7, S("no slot"));
		Sent("S2F50 <L[2] <B 0x01> <L[1] <L[2] <U4 7> <A \"no slot\">>>>");

		Equal(0, DeleteSubstrate(&g, S("W1")));
		Equal(-1, DeleteSubstrate(&g, S("W1")));
		// Deleting a substrate also removes it from the batch location's list.
		Equal("W2", Attr(&g, "SubstBatchLoc", "BOAT", "SubstID"));
		DeleteAllSubstrate(&g);
		Equal(0, GetSubstrateCount(&g));
	}

	[Fact]
	public void E39ObjectsListedReadAndWritten()
	{
		EZGemPlus g; Open(&g);
		SetLoadPort(&g, 1, 1, 0, S("LP1"), S("CAR1"));
		// A port added with an empty name is still listed by id.
		SetLoadPort(&g, 2, 1, 0, S(""), S(""));
		char* p;
		Equal(0, GetObjectList(&g, S("LoadPort"), &p));
		Equal("1,2", Bstr(p));
		Equal(-1, GetObjectList(&g, S("Bogus"), &p));
		Equal(0, GetAttrName(&g, S("LoadPort"), &p));
		// The attribute names come back comma-separated in a fixed order.
		Equal("TransferState,AccessMode,LocationName,CarrierID,CarrierPresent,DockState,DoorState,ClampState", Bstr(p));
		Equal(-1, GetAttrName(&g, S("Bogus"), &p));
		Equal("LP1", Attr(&g, "LoadPort", "1", "LocationName"));
		Equal(-1, GetAttrData(&g, S("LoadPort"), S("9"), S("LocationName"), &p));
		// An unknown object id returns -1, while an unknown attribute returns -3.
		Equal(-3, GetAttrData(&g, S("LoadPort"), S("1"), S("Bogus"), &p));
		// The value written here is read back through Attr, and the same codes as for GetAttrData
		// apply.
		Equal(0, SetAttrData(&g, S("Carrier"), S("CAR1"), S("SlotMap"), S("1111")));
		Equal("1111", Attr(&g, "Carrier", "CAR1", "SlotMap"));
		Equal(-1, SetAttrData(&g, S("Carrier"), S("NONE"), S("SlotMap"), S("1")));
		Equal(-3, SetAttrData(&g, S("Carrier"), S("CAR1"), S("Bogus"), S("1")));
	}
}
