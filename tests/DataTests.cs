/*
 * Tests the game's own data classes with xUnit, with no screen in between. Server answers are
 * built as plain dictionaries, packed with MsgPack and decoded by the game's reader, so each test
 * sees what a real response would give it. local.db, user.db and master.db are made from the SQL
 * files under 002_Rabbit/data. Each is built only if its file is missing, so the first test that
 * needs a database makes it and later tests reuse it. The stores, caches, clock and config are
 * shared singletons, so tests reload them or put them back when they finish.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MsgPack;
using Xunit;

/// <summary>
/// Data paths the screens rest on, driven through the game's own classes without the UI: local save, server
/// answers and sync, errors, boot pieces, login bonus, rank-up, synthesis math.
/// </summary>
public class DataTests
{
	/// <summary>A server answer as the game receives it: msgpack bytes, decoded by the game's MsgPackData.</summary>
	static AppData Answer(object body)
	{
		// Packing and then decoding sends the test data through the same wire reader as live
		// responses, including its choice of integer width.
		return MsgPackData.Deserialize(new BoxingPacker().Pack(body));
	}

	/// <summary>
	/// Builds a string-keyed map from alternating key and value arguments, so Map("a", 1, "b", 2)
	/// gives {a:1, b:2}. A repeated key keeps its last value. Keys must be strings, and an odd
	/// argument count throws when kv[i + 1] is read.
	/// </summary>
	static Dictionary<string, object> Map(params object[] kv)
	{
		var d = new Dictionary<string, object>();
		for (int i = 0; i < kv.Length; i += 2) d[(string)kv[i]] = kv[i + 1];
		return d;
	}

	/// <summary>
	/// The preset local.db (and user.db) as the build ships them: made once from the game's schema file
	/// 002_Rabbit/data/local_schema.sql at the hashed path the game opens.
	/// </summary>
	static void PresetDb(AppSqlite sqlite)
	{
		// A file left by an earlier run is reused as it stands, whatever the schema file says now.
		if (sqlite.Exists) return;
		Directory.CreateDirectory(Path.GetDirectoryName(sqlite.FullPath));
		var db = new SQLiteDB();
		db.Open(sqlite.FullPath);
		string schema = File.ReadAllText(DataFile("local_schema.sql"));
		// Whole-line "--" comments are dropped before the plain split on ';', so no statement may
		// hold a ';' inside a literal.
		var code = string.Join("\n", schema.Split('\n').Where(l => !l.TrimStart().StartsWith("--")));
		foreach (var statement in code.Split(';'))
		{
			// The text after the last ';' is empty and is skipped here.
			if (statement.Trim().Length == 0) continue;
			var q = new SQLiteQuery(db, statement.Trim());
			q.Step();
			q.Release();
		}
		db.Close();
	}

	static string DataFile(string name)
	{
		// Walks from the test binary's directory up through each parent and returns the first
		// 002_Rabbit/data/name it finds; at the root it throws FileNotFoundException.
		for (var d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
		{
			var f = Path.Combine(d.FullName, "002_Rabbit", "data", name);
			if (File.Exists(f)) return f;
		}
		throw new FileNotFoundException(name);
	}

	// ---- 47 local save ----

	[Fact]
	public void LocalSave_OptionSetSaveReopenRead()
	{
		PresetDb(LocalSqlite.Instance);
		// Reset reloads the option store, and the test relies on seVolume reading 1 at that point.
		AppKvsOption.instance.Reset();
		Assert.Equal(1f, AppKvsOption.instance.seVolume);          // default before anything is stored
		AppKvsOption.instance.bgmVolume = 0.25f;
		AppKvsOption.instance.isPushOn = false;
		// These values go through the local store. Reopening both stores below and reading them
		// back shows they reached local.db and were not only held in memory.
		Cache.kvsLocal.LifeRecoveryTime = 123456;
		Cache.kvsLocal.SetInt(AppKvsLocal.KEY.LAST_OPEN_GRID_UNIQUE_ID, 123456789);

		AppKvsOption.instance.Reset();                              // reopen: read back from local.db
		Cache.kvsLocal.Reset();
		Assert.Equal(0.25f, AppKvsOption.instance.bgmVolume);
		Assert.False(AppKvsOption.instance.isPushOn);
		// voiceVolume is never set, so it reads its default of 1.
		Assert.Equal(1f, AppKvsOption.instance.voiceVolume);
		Assert.Equal(123456, Cache.kvsLocal.LifeRecoveryTime);
		Assert.Equal(123456789, Cache.kvsLocal.GetInt(AppKvsLocal.KEY.LAST_OPEN_GRID_UNIQUE_ID));
	}

	/// <summary>
	/// A volume outside 0 to 1 comes back clamped after a reload: 1.3 reads as 1 and -0.2 reads as
	/// 0.
	/// </summary>
	[Theory]
	[InlineData(1.3f, 1f)]
	[InlineData(-0.2f, 0f)]
	public void LocalSave_VolumeIsClampedToUnitRange(float set, float read)
	{
		PresetDb(LocalSqlite.Instance);
		AppKvsOption.instance.seVolume = set;
		AppKvsOption.instance.Reset();
		Assert.Equal(read, AppKvsOption.instance.seVolume);
	}

	[Fact]
	public void LocalSave_UnsavedChangeIsLostOnReopen_ResetNormalRestoresDefaults()
	{
		PresetDb(LocalSqlite.Instance);
		var option = AppKvsOption.instance;
		option.SetInt(AppKvsOption.KEY.HOME_CUSTOM_BG_ID, 7);
		// The third argument, false, keeps SPEC_FLG in memory only. After the reload it is gone,
		// so isLowSpeckMode is false, while the saved background id reads 7.
		option.SetInt(AppKvsOption.KEY.SPEC_FLG, 1, false);         // memory only
		AppKvsOption.instance.Reset();
		Assert.Equal(7, AppKvsOption.instance.HomeCustomBgId);
		Assert.False(AppKvsOption.instance.isLowSpeckMode);

		// ResetNormal followed by a reload brings the background id back to its default of 1.
		AppKvsOption.instance.ResetNormal();
		AppKvsOption.instance.Reset();
		Assert.Equal(1, AppKvsOption.instance.HomeCustomBgId);
	}

	[Fact]
	public void LocalSave_UserStoreLivesInUserDb()
	{
		PresetDb(UserSqlite.Instance);
		// The user store writes to user.db, so PresetDb(UserSqlite) must run first. A key that was
		// never stored reads as null.
		Cache.kvsUser.SetString("TEST_KEY", "abc");
		Cache.kvsUser.Reset();
		Assert.Equal("abc", Cache.kvsUser.GetString("TEST_KEY"));
		Assert.Null(Cache.kvsUser.GetString("NO_SUCH_KEY"));
	}

	// ---- 4 data sync ----

	[Fact]
	public void DataSync_ServerAnswerSetsVersions()
	{
		// SetVersion reads the common block: version.master and version.resource become the file
		// manager's versions, and app_status 1 reads as AppStatus true.
		var answer = Answer(Map("common", Map("status", 200, "app_status", 1,
			"version", Map("master", 12, "resource", 70000)), "action", Map()));
		FileManager.Instance.SetVersion(answer["common"]);
		Assert.Equal(12, FileManager.Instance.MasterVersion);
		Assert.Equal(70000, FileManager.Instance.ResourceVersion);
		Assert.True(FileManager.Instance.AppStatus);
	}

	/// <summary>A call's common parameters send the local master.db's version as the last master revision the app holds.</summary>
	[Fact]
	public void DataSync_CallSendsTheLocalMasterVersion()
	{
		// master.db must exist before Parameter is built. The common parameters carry the revision
		// that the built master data holds, which here is 1.
		MasterDb();
		var common = (Dictionary<object, object>)new FedAccess((s, d) => { }, a => { }).Parameter()["common"];
		Assert.Equal(1, common["mst_diff_last_update_mst_revision"]);
	}

	[Fact]
	public void DataSync_MsgPackReadsKeysAndValuesOfEveryWireType()
	{
		// The values cover a small int, a negative int that needs 32 bits, a numeric string,
		// float32, float64, a bool, an array and a UTF-8 string. The text "12" casts to int 12,
		// double 2.5 casts to int 2, an index past the array's end and a missing key both read
		// null, and indexing into an int throws AppException.
		var a = Answer(Map("i", 5, "neg", -70000,
			"s", "12", "f", 1.5f, "d", 2.5d, "t", true, "arr", new object[] { 1, "x" }, "u", "日本"));
		Assert.Equal(5, (int)a["i"]);
		Assert.Equal(-70000, (int)a["neg"]);
		Assert.Equal(12, (int)a["s"]);
		Assert.Equal(1.5f, (float)a["f"]);
		Assert.Equal(2.5d, (double)a["d"]);
		Assert.Equal(2, (int)a["d"]);
		Assert.True((bool)a["t"]);
		Assert.Equal("x", (string)a["arr"][1]);
		Assert.Null(a["arr"][2]);
		Assert.Null(a["missing"]);
		Assert.Equal("日本", (string)a["u"]);
		Assert.Throws<AppException>(() => a["i"]["x"]);
	}

	[Fact]
	public void DataSync_TreeDataCopyOfAnswerParsesTextLeaves()
	{
		// Every leaf of a TreeData copy is text. "42" reads both as a string and as 42, while an
		// empty string and a missing key both read as -1 when cast to int.
		var tree = new TreeData(Answer(Map("n", 42, "f", 0.5f, "e", "", "b", true, "m", Map("k", 3))));
		Assert.Equal("42", (string)tree["n"]);         // every leaf is kept as text
		Assert.Equal(42, (int)tree["n"]);
		Assert.Equal(0.5f, (float)tree["f"]);
		Assert.Equal(-1, (int)tree["e"]);
		Assert.True((bool)tree["b"]);
		Assert.Equal(3, (int)tree["m"]["k"]);
		Assert.Equal(-1, (int)tree["missing"]);
	}

	/// <summary>Master rows and saved stores hold every number as text (AppSqlite.GetRecords, AppKvsBase).</summary>
	[Theory]
	[InlineData("3.7", 3)]
	[InlineData("20270207", 20270207)]   // m_login_bonus.login_bonus_id: above 2^24, was read as 20270208
	public void DataSync_TreeDataTextReadsAsInt(string text, int value)
	{
		// Text is parsed as an integer: "3.7" gives 3, and an eight-digit id keeps its last digit,
		// which a float's 24-bit mantissa could not hold.
		Assert.Equal(value, (int)new TreeData(text));
	}

	// ---- 48 errors ----

	[Theory]
	[InlineData(200, null, null, true, true, true)]
	[InlineData(500, 1, 1, false, false, true)]
	[InlineData(400, 0, 0, false, true, false)]
	public void Errors_ResponseStatusDecidesSuccessRebootRetry(int status, int? errorType, int? retry, bool success, bool reboot, bool canRetry)
	{
		// The code "1001" is sent as text and read as 1001. error_type and retry_flg are added
		// only when given, so the 200 case has neither. The three cases: 200 is success and reads
		// reboot and retry as true; 500 with 1 and 1 gives retry without reboot; 400 with 0 and 0
		// gives reboot without retry.
		var common = Map("status", status, "message", "m", "code", "1001");
		if (errorType.HasValue) common["error_type"] = errorType.Value;
		if (retry.HasValue) common["retry_flg"] = retry.Value;
		var r = new ServerResponse(Answer(Map("common", common)));
		Assert.True(r.HasStatus);
		Assert.Equal(success, r.Success);
		Assert.Equal(reboot, r.IsReboot);
		Assert.Equal(canRetry, r.IsRetry);
		Assert.Equal(1001, r.Code);
	}

	[Fact]
	public void Errors_AnswerWithoutStatusIsNotSuccess()
	{
		// An answer with no common block has no status, is not a success and asks for a reboot.
		var r = new ServerResponse(Answer(Map("action", Map())));
		Assert.False(r.HasStatus);
		Assert.False(r.Success);
		Assert.True(r.IsReboot);
	}

	/// <summary>An API call as the game makes it, fed an answer the way Access.RecieveCoroutine feeds it.</summary>
	class FedAccess : ApiAccess
	{
		/// <summary>
		/// The path is fixed as "user/test" and the success callback does nothing. Only the error
		/// and quit actions come from the test.
		/// </summary>
		public FedAccess(Action<ServerAccess, AppData> onError, Action<Access> onQuit)
			: base("user/test", null, (s, d) => { }, onQuit, onError) { }
		/// <summary>
		/// These wrappers expose protected members, so a test can feed raw bytes and run the error
		/// and quit paths without a network call. Feed returns IsValid's verdict.
		/// </summary>
		public bool Feed(byte[] bytes) { return IsValid(bytes); }
		public void Error() { ExecuteErrorAction(); }
		public void Quit() { ExecuteQuitAction(); }
		public string Message { get { return message; } }
		public string Url() { return CreateWWWUrl(); }
		public Dictionary<object, object> Parameter() { return CreateParameter(); }
	}

	/// <summary>The login call, fed the same way.</summary>
	class FedLogin : LoginAccess
	{
		public FedLogin(Action<ServerAccess, AppData> onError, Action<Access> onQuit)
			: base("user/login", null, (s, d) => { }, onQuit, onError) { }
		public bool Feed(byte[] bytes) { return IsValid(bytes); }
		public void Error() { ExecuteErrorAction(); }
		public void Quit() { ExecuteQuitAction(); }
		public string Message { get { return message; } }
	}

	/// <summary>Retry-type errors (500) on any call and ban (230) on login go to the caller's error action, then quit without reboot.</summary>
	[Theory]
	[InlineData(false, 500)]
	[InlineData(true, 230)]
	public void Errors_StatusGoesToErrorActionWithServerMessage_QuitWithoutReboot(bool login, int status)
	{
		AppData got = null;
		bool quit = false;
		byte[] answer = new BoxingPacker().Pack(Map("common", Map("status", status, "message", "busy", "code", "77", "error_type", 1)));
		string message;
		if (login)
		{
			var access = new FedLogin((s, d) => got = d, a => quit = true);
			// The answer is rejected. Error then calls the test's onError, which sets got, and
			// Quit calls onQuit.
			Assert.False(access.Feed(answer));
			access.Error();
			access.Quit();
			message = access.Message;
		}
		else
		{
			var access = new FedAccess((s, d) => got = d, a => quit = true);
			Assert.False(access.Feed(answer));
			access.Error();
			access.Quit();
			message = access.Message;
		}
		Assert.NotNull(got);
		// The message is APP_SERVER_ERROR_BASE filled with the server's "busy" and the code, where
		// the text "77" is read as the number 77.
		Assert.Equal(string.Format(MESSAGE_DEFINE.ERROR.FW.APP_SERVER_ERROR_BASE, "busy", 77), message);
		Assert.True(quit);
	}

	[Fact]
	public void Errors_BrokenAnswerIsSystemError()
	{
		var access = new FedAccess((s, d) => { }, a => { });
		// 0xc1 is the one byte MessagePack never assigns, so decoding fails and the access records
		// SystemError instead of a server status.
		Assert.False(access.Feed(new byte[] { 0xc1 }));
		Assert.Equal(Access.ResultStatus.SystemError, access.AccessResultStatus);
	}

	// ---- 1 boot pieces ----

	[Fact]
	public void Boot_FileNamesAreHashedPerDirectoryAndFile()
	{
		// With false, each path part is hashed on its own: the MD5 of the directory name plus
		// KEY_DECRYPT_STR, a slash, then the MD5 of the file name plus the same key. HashPart
		// gives that second piece, and true returns the path unchanged.
		string hashed = FileManager.Instance.ToHash("db/local.db", false);
		Assert.Equal(Util.GetMD5Value("db" + APP_CONFIG.SECURITY.KEY_DECRYPT_STR) + "/" + Util.GetMD5Value("local.db" + APP_CONFIG.SECURITY.KEY_DECRYPT_STR), hashed);
		Assert.Equal(FileManager.Instance.HashPart("local.db"), hashed.Split('/')[1]);
		Assert.Equal("db/local.db", FileManager.Instance.ToHash("db/local.db", true));
	}

	[Fact]
	public void Boot_ApiUrlComesFromRabbitServerUrl()
	{
		// The variable is saved here and restored in finally, followed by APP_CONFIG.Reset, so
		// later tests see the earlier server setting. While it is set, SERVER_TYPE is LOCAL and a
		// call's URL is that base, the API path and a "t=" query.
		string before = Environment.GetEnvironmentVariable(APP_CONFIG.ENV_SERVER_URL);
		try
		{
			Environment.SetEnvironmentVariable(APP_CONFIG.ENV_SERVER_URL, "http://127.0.0.5:8080/");
			APP_CONFIG.Reset();
			Assert.Equal(APP_DEFINE.ACCESS.SERVER_TYPE.LOCAL, APP_CONFIG.SERVER_TYPE);
			var access = new FedAccess(null, null);
			Assert.StartsWith("http://127.0.0.5:8080/user/test?t=", access.Url());
		}
		finally
		{
			Environment.SetEnvironmentVariable(APP_CONFIG.ENV_SERVER_URL, before);
			APP_CONFIG.Reset();
		}
	}

	[Fact]
	public void Boot_ServerTimeDrivesTheAppClock()
	{
		// The server clock is set three days behind. AppDateTime.Now then follows it to within 5
		// seconds, and IsWithIn, IsPast and IsFuture are judged against that clock, not the
		// system's.
		var server = DateTime.Now.AddDays(-3);
		AppDateTime.ResetAppDateTime(server);
		Assert.True(AppDateTime.isAppDateTimeSetted);
		Assert.InRange((AppDateTime.Now - server).TotalSeconds, 0, 5);
		Assert.True(AppDateTime.IsWithIn(server.AddMinutes(-1), server.AddMinutes(1)));
		Assert.False(AppDateTime.IsWithIn(DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1)));
		Assert.True(AppDateTime.IsPast(server.AddSeconds(-10)));
		Assert.True(AppDateTime.IsFuture(server.AddDays(1)));
		// The app clock goes back to system time so that later tests are not judged three days
		// behind.
		AppDateTime.ResetAppDateTime(DateTime.Now);
	}

	// ---- 8 login bonus ----

	[Fact]
	public void LoginBonus_UnreceivedAnswerIsKeptAndShownOnceLater()
	{
		PresetDb(LocalSqlite.Instance);
		// The saved login bonus starts as an empty map. The first answer, marked not received, is
		// kept by LoginBonusModel.
		Cache.kvsLocal.LoginBonusData = TreeData.Map;
		var first = new LoginBonusApiData(Answer(Map("action", Map("yyyymm", "202702", "is_received", 0, "login_bonus_count", 5)))["action"]);
		Assert.False(first.IsCycleLoginBonus);
		new LoginBonusModel(first);

		Cache.kvsLocal.Reset();   // app restarted before the dialog was shown
		var again = new LoginBonusApiData(Answer(Map("action", Map("yyyymm", "202702", "is_received", 1, "login_bonus_count", 5)))["action"]);
		// Even after the store reloads and the new answer says received, the model shows the kept
		// answer: not received, with the same month and count 5.
		var model = new LoginBonusModel(again);
		Assert.False(model.loginBonusData.IsReceived);
		Assert.Equal("202702", model.loginBonusData.Yyyymm);
		Assert.Equal(5, model.loginBonusData.LoginBonusCount);

		// the month's rewards the dialog and its download read, from master m_login_bonus
		MasterDb();
		// The month's master rows number 7. The kept count, 5, indexes one of them.
		var month = Cache.mst.GetLoginBonus(model.loginBonusData.Yyyymm);
		Assert.Equal(7, month.Count);
		Assert.Equal(20270205, month[model.loginBonusData.LoginBonusCount].loginBonusId);
	}

	[Fact]
	public void LoginBonus_CycleAndCareerDataAreParsed()
	{
		// Career rewards are flattened to one (day, item) pair per item. Day 30 gives two pairs,
		// its second item's item_count is read as a quantity of 4, and day 60 has no items, so it
		// adds none.
		var data = Answer(Map(
			"cycle_login_bonus_data", new object[] {
				Map("id", 3, "count", 2, "received", 0, "cycle_login_bonus_chara_unique_id", 9,
					"items", new object[] { Map("day", 1, "view_type", 0, "item_data", new object[] { Map("item_id", 100, "item_type", 1, "item_quantity", 2) }) }) },
			"career_bonus_data", new object[] {
				Map("day", 30, "item_data", new object[] { Map("item_id", 7, "item_quantity", 3), Map("item_id", 8, "item_count", 4) }),
				Map("day", 60) }));
		var bonus = new LoginBonusApiData(data);
		Assert.True(bonus.IsCycleLoginBonus);
		Assert.False(bonus.IsReceived);
		Assert.Equal(3, bonus.CycleLoginBonusId);
		Assert.Equal(9, bonus.CycleLoginBonusCharaUniqueId);
		Assert.Single(bonus.CycleLoginBonusDataList);
		var career = bonus.CareerBonusDataQueue.ToArray();
		Assert.Equal(2, career.Length);
		Assert.Equal(30, career[1].Item1);
		Assert.Equal(4, career[1].Item2.itemQuantity);
		// An answer with no received field counts as received.
		Assert.True(new LoginBonusApiData(Answer(Map("x", 1))).IsReceived);
	}

	// ---- 46 stamina timer ----

	[Theory]
	[InlineData(30, 400, 3, 170)]   // two full cycles, then 40 s more eat the 30 s left: one more life
	[InlineData(100, 20, 0, 80)]
	public void Stamina_ResumeGapGrantsLivesAndRestartsCountdown(int left, int gap, int lives, int leftAfter)
	{
		PresetDb(UserSqlite.Instance);
		// The user has 1 life of 50. lastRecoveryTime is the number of seconds left until the next
		// life, and RestartRecovery(gap) grants the lives that gap would have earned. The first
		// case's numbers fit a 180-second cycle: 30 s earns one life, two full cycles of 360 s
		// earn two more, and with 10 s spent the countdown stands at 170.
		Cache.user.param.UpdateData(new TreeData(Answer(Map("hp", 1, "hp_max", 50, "change_hp_date", "2026/12/01 00:00:00"))));
		Cache.user.param.lastRecoveryTime = left;
		var view = new UnityEngine.GameObject("header").AddComponent<UserParamDataView>();
		view.RestartRecovery(gap);
		Assert.Equal(lives, Cache.user.param.addedCureHp);
		Assert.Equal(leftAfter, Cache.user.param.lastRecoveryTime);
	}

	// ---- 12 result / rank-up ----

	[Fact]
	public void RankUp_NoModalsEndsAtOnce_ModalsParsedFromMapOrArray()
	{
		bool ended = false;
		// Without modals, the checker calls the end callback at once.
		new RankUpBonusChecker().CheckRankUpBonus(new RankUpBonusApiData(Answer(Map("before_rank", 3, "after_rank", 4))), () => ended = true);
		Assert.True(ended);

		// The modals may come as a map or as an array, and each entry becomes one message. A
		// non-empty list marks the rank-up modal to open.
		var fromMap = new RankUpBonusApiData(Answer(Map("before_rank", 3, "after_rank", 5, "modals", Map("a", Map("message", "m1"), "b", Map("message", "m2")))));
		var fromArray = new RankUpBonusApiData(Answer(Map("modals", new object[] { Map("message", "m1") })));
		Assert.Equal(2, fromMap.modalMessageList.Count);
		Assert.Equal(5, fromMap.afterRank);
		Assert.Equal("m1", fromArray.modalMessageList[0].message);
		Assert.True(fromArray.isOpenRankUpModal);
	}

	// ---- 18 synthesis math ----

	/// <summary>master.db as the sync downloads it: made once from the game's master schema and data files.</summary>
	static void MasterDb()
	{
		var master = MasterSqlite.Instance;
		if (master.Exists) return;
		Directory.CreateDirectory(Path.GetDirectoryName(master.FullPath));
		var db = new SQLiteDB();
		db.Open(master.FullPath);
		foreach (var file in new[] { "master_schema.sql", "master_data.sql" })
		{
			var code = string.Join("\n", File.ReadAllText(DataFile(file)).Split('\n').Where(l => !l.TrimStart().StartsWith("--")));
			// The split is on ";\n" rather than ';', so a semicolon inside a data row stays in its
			// statement. Each statement must end in ';' at the end of a line.
			foreach (var statement in code.Split(new[] { ";\n" }, StringSplitOptions.None))
			{
				if (statement.Trim().Length == 0) continue;
				var q = new SQLiteQuery(db, statement.Trim());
				q.Step();
				q.Release();
			}
		}
		db.Close();
	}

	static SelectCharaData Card(int charaId, int lv, int exp = 0)
	{
		return new SelectCharaData(new UserCharaData(Answer(Map("chara_id", charaId, "lv", lv, "exp", exp))));
	}

	[Fact]
	public void Synthesis_MaterialExpAndLevelAfterPowerUp()
	{
		MasterDb();
		// m_chara 1001 (attribute 3, max lv 60, max exp 10000) as base; materials 1002 (attribute 1) and
		// 1001 (same attribute, x1.5); each R card gives rare_exp 100 + powerup_exp 200.
		var baseCard = Card(1001, 1);
		var materials = new List<SelectCharaData> { Card(1002, 1), Card(1001, 1) };
		int exp = CalculatingFormula.GetExp(baseCard.UserCharaData.mstChara.mainAttributeId, materials, 0);
		Assert.Equal(300 + 450, exp);
		// The campaign percentage is applied to the total: 750 x 1.1 = 825.
		Assert.Equal(825, CalculatingFormula.GetExp(3, materials, 10));   // campaign +10 %

		// cumulative need: ceil(10000 * (lv^3 - 1) / (60^3 - 1)); 750 reaches lv 25 (need 724), lv 26 needs 814
		var next = CalculatingFormula.GetNextExp(baseCard.UserCharaData, exp);
		Assert.Equal(25, next["level"]);
		// exp is what is still needed for the next level: 814 - 750 = 64.
		Assert.Equal(814 - 750, next["exp"]);
		// 0 exp is lv 1 (lv 2 needs 1; floor made it 0, and 0 exp came out at lv 2)
		Assert.Equal(1, CalculatingFormula.GetNextExp(baseCard.UserCharaData, 0)["level"]);
		// A card already at level 60 with 10000 exp stays at 60 when given 500 more, with nothing
		// left to reach.
		var max = CalculatingFormula.GetNextExp(Card(1001, 60, 10000).UserCharaData, 500);
		Assert.Equal(60, max["level"]);
		Assert.Equal(0, max["exp"]);
	}
}
