/// <summary>
/// メッセージテーブルのデータを使うヘルパメソッドです。
/// 例：　MST_MESSAGE.GetStr("CONFIRM")
/// </summary>
public static partial class MST_MESSAGE
{
    public partial class BUTTON
    {
        public static string DOWNLOAD
        {
            get
            {
                return MST_MESSAGE.GetStr("DOWNLOAD_BUTTON_TEXT", string.Empty);
            }
        }

        public static string CANCEL
        {
            get
            {
                // The table key is the bare word "CANCEL". All these lookups go through the one
                // GetStr, so keys share a single space across the nested classes, and any other
                // class that reads "CANCEL" gets the same row.
                return MST_MESSAGE.GetStr("CANCEL", string.Empty);
            }
        }
    }

    /// <summary>
    /// Groups title and dialog texts. Unlike BUTTON and CHARA, this class is not declared partial,
    /// so members cannot be added to it from another file. Each new text needs a property here and
    /// a matching row in the message table.
    /// </summary>
    public class TITLE
    {
        
        /// <summary>
        /// The key is identical to the property name, spelling included. Renaming the property
        /// alone does not change the row it reads, but editing the string does.
        /// </summary>
        public static string TITLE_CUNTUCT_US
        {
            get
            {
                return MST_MESSAGE.GetStr("TITLE_CUNTUCT_US", string.Empty);
            }
        }
        /// <summary>
        /// The key equals the property name, which already carries the TITLE_ prefix. This row is
        /// separate from the MODEL_CHANGE_MESSAGE row further down.
        /// </summary>
        public static string TITLE_MODEL_CHANGE
        {
            get
            {
                return MST_MESSAGE.GetStr("TITLE_MODEL_CHANGE", string.Empty);
            }
        }
        
        
        /// <summary>
        /// Same pattern. The property name and key are both "TITLE_DATA_REPAIR", and the row is
        /// independent of TITLE_DATA_REBOOT below even though the names share most characters.
        /// </summary>
        public static string TITLE_DATA_REPAIR
        {
            get
            {
                return MST_MESSAGE.GetStr("TITLE_DATA_REPAIR", string.Empty);
            }
        }
        
        /// <summary>
        /// The key is the property name unchanged. It differs from the row above only in its last
        /// word, so a copy-paste slip in the string would silently show the repair text instead.
        /// </summary>
        public static string TITLE_DATA_REBOOT
        {
            get
            {
                return MST_MESSAGE.GetStr("TITLE_DATA_REBOOT", string.Empty);
            }
        }
        
        /// <summary>
        /// The property name and key match exactly. Nothing here checks that the row exists;
        /// whatever GetStr returns for a missing key is passed straight through.
        /// </summary>
        public static string TITLE_TWITTER
        {
            get
            {
                return MST_MESSAGE.GetStr("TITLE_TWITTER", string.Empty);
            }
        }
        /// <summary>
        /// From here to the end of TITLE, the property name drops the TITLE_ prefix but the key
        /// keeps it. For example, RESTORE_DB_MESSAGE reads the row "TITLE_RESTORE_DB_MESSAGE", so a
        /// search by property name will not match the table text.
        /// </summary>
        public static string RESTORE_DB_MESSAGE
        {
            get
            {
                return MST_MESSAGE.GetStr("TITLE_RESTORE_DB_MESSAGE", string.Empty);
            }
        }
        /// <summary>
        /// The key is "TITLE_MODEL_CHANGE_MESSAGE", not "TITLE_MODEL_CHANGE". The property
        /// TITLE_MODEL_CHANGE above reads that shorter key, so the two properties show different
        /// rows.
        /// </summary>
        public static string MODEL_CHANGE_MESSAGE
        {
            get
            {
                return MST_MESSAGE.GetStr("TITLE_MODEL_CHANGE_MESSAGE", string.Empty);
            }
        }

        /// <summary>
        /// Reads "TITLE_RE_INSTALL_MESSAGE". The next property inserts _CHECK before _MESSAGE and
        /// so reads a different row.
        /// </summary>
        public static string RE_INSTALL_MESSAGE
        {
            get
            {
                return MST_MESSAGE.GetStr("TITLE_RE_INSTALL_MESSAGE", string.Empty);
            }
        }

        /// <summary>
        /// Reads "TITLE_RE_INSTALL_CHECK_MESSAGE", separate from RE_INSTALL_MESSAGE above. The two
        /// can be changed in the table independently.
        /// </summary>
        public static string RE_INSTALL_CHECK_MESSAGE
        {
            get
            {
                return MST_MESSAGE.GetStr("TITLE_RE_INSTALL_CHECK_MESSAGE", string.Empty);
            }
        }

        /// <summary>
        /// Reads "TITLE_VERSION_ALERT_MESSAGE". As with the rest of this block, the key is the
        /// property name with TITLE_ prepended.
        /// </summary>
        public static string VERSION_ALERT_MESSAGE
        {
            get
            {
                return MST_MESSAGE.GetStr("TITLE_VERSION_ALERT_MESSAGE", string.Empty);
            }
        }

        /// <summary>
        /// Reads "TITLE_CONFILM_BREAKED_GAME_START". Three keys share the CONFILM_BREAKED prefix
        /// and differ only in their ending (GAME_START, RESULT_API, RESULT_DISP), so the suffix
        /// alone selects the row.
        /// </summary>
        public static string CONFILM_BREAKED_GAME_START
        {
            get
            {
                return MST_MESSAGE.GetStr("TITLE_CONFILM_BREAKED_GAME_START", string.Empty);
            }
        }

        /// <summary>
        /// Reads "TITLE_CHECK_VOICE_DOWNLOAD". The row is distinct from VOICE_DOWNLOAD_TUTORIAL
        /// below despite the shared words.
        /// </summary>
        public static string CHECK_VOICE_DOWNLOAD
        {
            get
            {
                return MST_MESSAGE.GetStr("TITLE_CHECK_VOICE_DOWNLOAD", string.Empty);
            }
        }

        /// <summary>
        /// Reads "TITLE_VOICE_DOWNLOAD_TUTORIAL", with the TITLE_ prefix added to the property name
        /// as in the rest of this block.
        /// </summary>
        public static string VOICE_DOWNLOAD_TUTORIAL
        {
            get
            {
                return MST_MESSAGE.GetStr("TITLE_VOICE_DOWNLOAD_TUTORIAL", string.Empty);
            }
        }

        /// <summary>
        /// Reads "TITLE_CONFILM_BREAKED_RESULT_API". It differs from the next key only in its last
        /// segment.
        /// </summary>
        public static string CONFILM_BREAKED_RESULT_API
        {
            get
            {
                return MST_MESSAGE.GetStr("TITLE_CONFILM_BREAKED_RESULT_API", string.Empty);
            }
        }

        /// <summary>
        /// Reads "TITLE_CONFILM_BREAKED_RESULT_DISP". This is the last TITLE property, and like the
        /// rest of this block its key carries a TITLE_ prefix the property name lacks.
        /// </summary>
        public static string CONFILM_BREAKED_RESULT_DISP
        {
            get
            {
                return MST_MESSAGE.GetStr("TITLE_CONFILM_BREAKED_RESULT_DISP", string.Empty);
            }
        }

    }

    /// <summary>
    /// Groups texts whose keys mostly take the form "MODEL_CHANGE_" plus the property name.
    /// Properties already named with MODEL_CHANGE_ use their name as the key, except
    /// MODEL_CHANGE_ID. Two keys carry no prefix at all. The class is not partial.
    /// </summary>
    public class MODEL_CHANGE
    {
        /// <summary>
        /// Reads "MODEL_CHANGE_DESCRIPTION". The prefix is added in the string, not in the property
        /// name.
        /// </summary>
        public static string DESCRIPTION
        {
            get
            {
                return MST_MESSAGE.GetStr("MODEL_CHANGE_DESCRIPTION", string.Empty);
            }
        }

        /// <summary>
        /// Reads "MODEL_CHANGE_CLIPBOARD_SUCCESS". Only the text is fetched here; nothing in this
        /// getter touches the clipboard.
        /// </summary>
        public static string CLIPBOARD_SUCCESS
        {
            get
            {
                return MST_MESSAGE.GetStr("MODEL_CHANGE_CLIPBOARD_SUCCESS", string.Empty);
            }
        }

        /// <summary>
        /// Reads "MODEL_CHANGE_PREASENT_COIN". The key keeps the property's spelling, so it must
        /// match the table row exactly.
        /// </summary>
        public static string PREASENT_COIN
        {
            get
            {
                return MST_MESSAGE.GetStr("MODEL_CHANGE_PREASENT_COIN", string.Empty);
            }
        }

        /// <summary>
        /// Reads "MODEL_CHANGE_ID_MODEL_CHANGE", a different row from GOOGLE_MODEL_CHANGE and from
        /// MODEL_CHANGE_ID even though all three contain the same words.
        /// </summary>
        public static string ID_MODEL_CHANGE
        {
            get
            {
                return MST_MESSAGE.GetStr("MODEL_CHANGE_ID_MODEL_CHANGE", string.Empty);
            }
        }

        /// <summary>
        /// Reads "MODEL_CHANGE_GOOGLE_MODEL_CHANGE". This pairs with ID_MODEL_CHANGE above as two
        /// separate rows.
        /// </summary>
        public static string GOOGLE_MODEL_CHANGE
        {
            get
            {
                return MST_MESSAGE.GetStr("MODEL_CHANGE_GOOGLE_MODEL_CHANGE", string.Empty);
            }
        }

        /// <summary>
        /// This is the one property starting with MODEL_CHANGE_ whose key still gets the prefix
        /// added, so it reads "MODEL_CHANGE_MODEL_CHANGE_ID". Dropping the doubled prefix from the
        /// string would point at a different key.
        /// </summary>
        public static string MODEL_CHANGE_ID
        {
            get
            {
                return MST_MESSAGE.GetStr("MODEL_CHANGE_MODEL_CHANGE_ID", string.Empty);
            }
        }

        /// <summary>
        /// Reads "MODEL_CHANGE_CONTENT". The property name is generic, so the prefixed key is what
        /// keeps it apart from any other class's CONTENT-like rows.
        /// </summary>
        public static string CONTENT
        {
            get
            {
                return MST_MESSAGE.GetStr("MODEL_CHANGE_CONTENT", string.Empty);
            }
        }

        /// <summary>
        /// Reads "MODEL_CHANGE_NEW_START_BTN_TEXT". It pairs with CONTINUE_START_BTN_TEXT below as
        /// two independent rows.
        /// </summary>
        public static string NEW_START_BTN_TEXT
        {
            get
            {
                return MST_MESSAGE.GetStr("MODEL_CHANGE_NEW_START_BTN_TEXT", string.Empty);
            }
        }

        /// <summary>
        /// Reads "MODEL_CHANGE_CONTINUE_START_BTN_TEXT", with the prefix added to the property
        /// name.
        /// </summary>
        public static string CONTINUE_START_BTN_TEXT
        {
            get
            {
                return MST_MESSAGE.GetStr("MODEL_CHANGE_CONTINUE_START_BTN_TEXT", string.Empty);
            }
        }

        /// <summary>
        /// Reads "MODEL_CHANGE_TAKE_OVER". The string is returned exactly as GetStr gives it, with
        /// no trimming or formatting here.
        /// </summary>
        public static string TAKE_OVER
        {
            get
            {
                return MST_MESSAGE.GetStr("MODEL_CHANGE_TAKE_OVER", string.Empty);
            }
        }

        /// <summary>
        /// Reads "MODEL_CHANGE_CONNECT". It is distinct from the GOOGLE_CONNECT_* and
        /// *_CONNECT_DATA rows further down.
        /// </summary>
        public static string CONNECT
        {
            get
            {
                return MST_MESSAGE.GetStr("MODEL_CHANGE_CONNECT", string.Empty);
            }
        }

        /// <summary>
        /// Reads "MODEL_CHANGE_MODEL_CODE_CANCEL". This is a separate row from the shared "CANCEL"
        /// key used by BUTTON.CANCEL, so the two can carry different text.
        /// </summary>
        public static string MODEL_CODE_CANCEL
        {
            get
            {
                return MST_MESSAGE.GetStr("MODEL_CHANGE_MODEL_CODE_CANCEL", string.Empty);
            }
        }

        /// <summary>
        /// Reads "MODEL_CHANGE_MODEL_CODE_OK", the counterpart row to MODEL_CODE_CANCEL.
        /// </summary>
        public static string MODEL_CODE_OK
        {
            get
            {
                return MST_MESSAGE.GetStr("MODEL_CHANGE_MODEL_CODE_OK", string.Empty);
            }
        }

        /// <summary>
        /// Reads "MODEL_CHANGE_GOOGLE_CONNECT_RELEASE". Note that RELEASE_CONNECT_GOOGLE below uses
        /// the same words in a different order and reads another row.
        /// </summary>
        public static string GOOGLE_CONNECT_RELEASE
        {
            get
            {
                return MST_MESSAGE.GetStr("MODEL_CHANGE_GOOGLE_CONNECT_RELEASE", string.Empty);
            }
        }

        /// <summary>
        /// Reads "MODEL_CHANGE_GOOGLE_CONNECT_ENTRY", paired with GOOGLE_CONNECT_RELEASE above.
        /// </summary>
        public static string GOOGLE_CONNECT_ENTRY
        {
            get
            {
                return MST_MESSAGE.GetStr("MODEL_CHANGE_GOOGLE_CONNECT_ENTRY", string.Empty);
            }
        }

        /// <summary>
        /// Reads "MODEL_CHANGE_PW_RESET". It is unrelated in the code to the MODEL_CHANGE_PW_*
        /// properties further down, which keep their full names as keys.
        /// </summary>
        public static string PW_RESET
        {
            get
            {
                return MST_MESSAGE.GetStr("MODEL_CHANGE_PW_RESET", string.Empty);
            }
        }

        /// <summary>
        /// Reads "MODEL_CHANGE_CHECK_MODEL_CHANGE_ID". Together with MODEL_CHANGE_ID and
        /// MODEL_CHANGE_ID_CHECK, that makes three different rows built from the same words.
        /// </summary>
        public static string CHECK_MODEL_CHANGE_ID
        {
            get
            {
                return MST_MESSAGE.GetStr("MODEL_CHANGE_CHECK_MODEL_CHANGE_ID", string.Empty);
            }
        }

        /// <summary>
        /// Reads "MODEL_CHANGE_GOOGLE_PLUS_ACCOUNT". The next property appends _NAME and reads its
        /// own row.
        /// </summary>
        public static string GOOGLE_PLUS_ACCOUNT
        {
            get
            {
                return MST_MESSAGE.GetStr("MODEL_CHANGE_GOOGLE_PLUS_ACCOUNT", string.Empty);
            }
        }

        /// <summary>
        /// Reads "MODEL_CHANGE_GOOGLE_PLUS_ACCOUNT_NAME", separate from GOOGLE_PLUS_ACCOUNT.
        /// </summary>
        public static string GOOGLE_PLUS_ACCOUNT_NAME
        {
            get
            {
                return MST_MESSAGE.GetStr("MODEL_CHANGE_GOOGLE_PLUS_ACCOUNT_NAME", string.Empty);
            }
        }

        /// <summary>
        /// Reads "MODEL_CHANGE_HOW_TO_USE". This is the last property before the two keys that
        /// carry no prefix.
        /// </summary>
        public static string HOW_TO_USE
        {
            get
            {
                return MST_MESSAGE.GetStr("MODEL_CHANGE_HOW_TO_USE", string.Empty);
            }
        }

        /// <summary>
        /// Unlike its neighbours, this key has no MODEL_CHANGE_ prefix. It lives in the same
        /// unprefixed key space as CHARA's keys and BUTTON.CANCEL, so another class reading
        /// "NO_REGISTRATION_ACCOUNT_ID" would get this same row.
        /// </summary>
        public static string NO_REGISTRATION_ACCOUNT_ID
        {
            get
            {
                return MST_MESSAGE.GetStr("NO_REGISTRATION_ACCOUNT_ID", string.Empty);
            }
        }

        /// <summary>
        /// The key is also unprefixed: "CHECK_ACCOUNT_ID". Renaming it to follow the class pattern
        /// would make it read a different row.
        /// </summary>
        public static string CHECK_ACCOUNT_ID
        {
            get
            {
                return MST_MESSAGE.GetStr("CHECK_ACCOUNT_ID", string.Empty);
            }
        }

        /// <summary>
        /// The property already starts with MODEL_CHANGE_, so the key is the name unchanged.
        /// Compare MODEL_CHANGE_ID, where the prefix is doubled.
        /// </summary>
        public static string MODEL_CHANGE_TITLE
        {
            get
            {
                return MST_MESSAGE.GetStr("MODEL_CHANGE_TITLE", string.Empty);
            }
        }

        /// <summary>
        /// The key equals the property name, "MODEL_CHANGE_ID_CHECK". This differs from
        /// CHECK_MODEL_CHANGE_ID, whose key is "MODEL_CHANGE_CHECK_MODEL_CHANGE_ID".
        /// </summary>
        public static string MODEL_CHANGE_ID_CHECK
        {
            get
            {
                return MST_MESSAGE.GetStr("MODEL_CHANGE_ID_CHECK", string.Empty);
            }
        }

        /// <summary>
        /// The key equals the property name. CURRENT_PW_INPUT, PW_INPUT and REPASS_INPUT are three
        /// separate rows.
        /// </summary>
        public static string MODEL_CHANGE_CURRENT_PW_INPUT
        {
            get
            {
                return MST_MESSAGE.GetStr("MODEL_CHANGE_CURRENT_PW_INPUT", string.Empty);
            }
        }

        /// <summary>
        /// Reads "MODEL_CHANGE_PW_INPUT" as is. It is distinct from INPUT_PW_NOTES, whose key is
        /// "MODEL_CHANGE_INPUT_PW_NOTES".
        /// </summary>
        public static string MODEL_CHANGE_PW_INPUT
        {
            get
            {
                return MST_MESSAGE.GetStr("MODEL_CHANGE_PW_INPUT", string.Empty);
            }
        }

        /// <summary>
        /// The key equals the property name. It differs from MODEL_CHANGE_REPASS further down only
        /// by the _INPUT ending.
        /// </summary>
        public static string MODEL_CHANGE_REPASS_INPUT
        {
            get
            {
                return MST_MESSAGE.GetStr("MODEL_CHANGE_REPASS_INPUT", string.Empty);
            }
        }

        /// <summary>
        /// Reads "MODEL_CHANGE_PW_CHECK" unchanged. It is separate from
        /// MODEL_CHANGE_CHECK_PASS_NOTES near the end of the class.
        /// </summary>
        public static string MODEL_CHANGE_PW_CHECK
        {
            get
            {
                return MST_MESSAGE.GetStr("MODEL_CHANGE_PW_CHECK", string.Empty);
            }
        }

        /// <summary>
        /// The key equals the property name. It sits alongside MODEL_CHANGE_ID_CHECK as a separate
        /// row.
        /// </summary>
        public static string MODEL_CHANGE_ID_INPUT
        {
            get
            {
                return MST_MESSAGE.GetStr("MODEL_CHANGE_ID_INPUT", string.Empty);
            }
        }

        /// <summary>
        /// The key equals the property name. WARNING, CONTRACT and the two CAUTION rows are fetched
        /// independently.
        /// </summary>
        public static string MODEL_CHANGE_WARNING
        {
            get
            {
                return MST_MESSAGE.GetStr("MODEL_CHANGE_WARNING", string.Empty);
            }
        }

        /// <summary>
        /// Reads "MODEL_CHANGE_CONTRACT" unchanged.
        /// </summary>
        public static string MODEL_CHANGE_CONTRACT
        {
            get
            {
                return MST_MESSAGE.GetStr("MODEL_CHANGE_CONTRACT", string.Empty);
            }
        }

        /// <summary>
        /// The numbered keys _1 and _2 are two fixed properties. No index is computed here, so a
        /// third caution text would need its own property and table row.
        /// </summary>
        public static string MODEL_CHANGE_CAUTION_1
        {
            get
            {
                return MST_MESSAGE.GetStr("MODEL_CHANGE_CAUTION_1", string.Empty);
            }
        }

        /// <summary>
        /// Reads "MODEL_CHANGE_CAUTION_2", the second of the two fixed numbered rows.
        /// </summary>
        public static string MODEL_CHANGE_CAUTION_2
        {
            get
            {
                return MST_MESSAGE.GetStr("MODEL_CHANGE_CAUTION_2", string.Empty);
            }
        }

        /// <summary>
        /// Reads "MODEL_CHANGE_PASS_ERROR" unchanged. It is separate from PASS_DIFF and REPASS
        /// below.
        /// </summary>
        public static string MODEL_CHANGE_PASS_ERROR
        {
            get
            {
                return MST_MESSAGE.GetStr("MODEL_CHANGE_PASS_ERROR", string.Empty);
            }
        }

        /// <summary>
        /// Reads "MODEL_CHANGE_PASS_DIFF" unchanged.
        /// </summary>
        public static string MODEL_CHANGE_PASS_DIFF
        {
            get
            {
                return MST_MESSAGE.GetStr("MODEL_CHANGE_PASS_DIFF", string.Empty);
            }
        }

        /// <summary>
        /// Reads "MODEL_CHANGE_REPASS". It differs from MODEL_CHANGE_REPASS_INPUT only by the
        /// missing _INPUT.
        /// </summary>
        public static string MODEL_CHANGE_REPASS
        {
            get
            {
                return MST_MESSAGE.GetStr("MODEL_CHANGE_REPASS", string.Empty);
            }
        }

        /// <summary>
        /// The key equals the property name. It is paired with NEED_ID_CHECK below as a separate
        /// row.
        /// </summary>
        public static string MODEL_CHANGE_NEED_PW_ISSUE
        {
            get
            {
                return MST_MESSAGE.GetStr("MODEL_CHANGE_NEED_PW_ISSUE", string.Empty);
            }
        }

        /// <summary>
        /// Reads "MODEL_CHANGE_NEED_ID_CHECK" unchanged.
        /// </summary>
        public static string MODEL_CHANGE_NEED_ID_CHECK
        {
            get
            {
                return MST_MESSAGE.GetStr("MODEL_CHANGE_NEED_ID_CHECK", string.Empty);
            }
        }

        /// <summary>
        /// The prefix returns here: NO_ENTRY_DATA reads "MODEL_CHANGE_NO_ENTRY_DATA", and so on
        /// through LOGIN_TYPE_TITLE.
        /// </summary>
        public static string NO_ENTRY_DATA
        {
            get
            {
                return MST_MESSAGE.GetStr("MODEL_CHANGE_NO_ENTRY_DATA", string.Empty);
            }
        }

        /// <summary>
        /// Reads "MODEL_CHANGE_RECODE_DATA". The key keeps the property's spelling.
        /// </summary>
        public static string RECODE_DATA
        {
            get
            {
                return MST_MESSAGE.GetStr("MODEL_CHANGE_RECODE_DATA", string.Empty);
            }
        }

        /// <summary>
        /// Reads "MODEL_CHANGE_CHECK_ENTRY_DATA", with the prefix added.
        /// </summary>
        public static string CHECK_ENTRY_DATA
        {
            get
            {
                return MST_MESSAGE.GetStr("MODEL_CHANGE_CHECK_ENTRY_DATA", string.Empty);
            }
        }

        /// <summary>
        /// Reads "MODEL_CHANGE_RELEASE_CONNECT_GOOGLE_CHECK". The same words in another order form
        /// GOOGLE_CONNECT_RELEASE, which is a different row.
        /// </summary>
        public static string RELEASE_CONNECT_GOOGLE_CHECK
        {
            get
            {
                return MST_MESSAGE.GetStr("MODEL_CHANGE_RELEASE_CONNECT_GOOGLE_CHECK", string.Empty);
            }
        }

        /// <summary>
        /// Reads "MODEL_CHANGE_RELEASE_CONNECT_GOOGLE", the variant without _CHECK.
        /// </summary>
        public static string RELEASE_CONNECT_GOOGLE
        {
            get
            {
                return MST_MESSAGE.GetStr("MODEL_CHANGE_RELEASE_CONNECT_GOOGLE", string.Empty);
            }
        }

        /// <summary>
        /// Reads "MODEL_CHANGE_DELEATE_CONNECT_DATA". The spelling must match the table row
        /// exactly.
        /// </summary>
        public static string DELEATE_CONNECT_DATA
        {
            get
            {
                return MST_MESSAGE.GetStr("MODEL_CHANGE_DELEATE_CONNECT_DATA", string.Empty);
            }
        }

        /// <summary>
        /// Reads "MODEL_CHANGE_UPDATE_CONNECT_DATA", separate from the DELEATE row above.
        /// </summary>
        public static string UPDATE_CONNECT_DATA
        {
            get
            {
                return MST_MESSAGE.GetStr("MODEL_CHANGE_UPDATE_CONNECT_DATA", string.Empty);
            }
        }

        /// <summary>
        /// Reads "MODEL_CHANGE_SUCCESS_ENTRY_DATA". The three SUCCESS_* keys differ only after
        /// SUCCESS_.
        /// </summary>
        public static string SUCCESS_ENTRY_DATA
        {
            get
            {
                return MST_MESSAGE.GetStr("MODEL_CHANGE_SUCCESS_ENTRY_DATA", string.Empty);
            }
        }

        /// <summary>
        /// Reads "MODEL_CHANGE_SUCCESS_CONNECT_DATA".
        /// </summary>
        public static string SUCCESS_CONNECT_DATA
        {
            get
            {
                return MST_MESSAGE.GetStr("MODEL_CHANGE_SUCCESS_CONNECT_DATA", string.Empty);
            }
        }

        /// <summary>
        /// Reads "MODEL_CHANGE_SUCCESS_CHANGE_PW".
        /// </summary>
        public static string SUCCESS_CHANGE_PW
        {
            get
            {
                return MST_MESSAGE.GetStr("MODEL_CHANGE_SUCCESS_CHANGE_PW", string.Empty);
            }
        }

        /// <summary>
        /// Reads "MODEL_CHANGE_CODE_VIEW_NOTES". The three *_NOTES keys here take the prefix,
        /// unlike MODEL_CHANGE_CHECK_PASS_NOTES.
        /// </summary>
        public static string CODE_VIEW_NOTES
        {
            get
            {
                return MST_MESSAGE.GetStr("MODEL_CHANGE_CODE_VIEW_NOTES", string.Empty);
            }
        }

        /// <summary>
        /// Reads "MODEL_CHANGE_REINPUT_PW_NOTES".
        /// </summary>
        public static string REINPUT_PW_NOTES
        {
            get
            {
                return MST_MESSAGE.GetStr("MODEL_CHANGE_REINPUT_PW_NOTES", string.Empty);
            }
        }

        /// <summary>
        /// Reads "MODEL_CHANGE_INPUT_PW_NOTES".
        /// </summary>
        public static string INPUT_PW_NOTES
        {
            get
            {
                return MST_MESSAGE.GetStr("MODEL_CHANGE_INPUT_PW_NOTES", string.Empty);
            }
        }

        /// <summary>
        /// Reads "MODEL_CHANGE_CREATE_TYPE_TITLE", paired with LOGIN_TYPE_TITLE below.
        /// </summary>
        public static string CREATE_TYPE_TITLE
        {
            get
            {
                return MST_MESSAGE.GetStr("MODEL_CHANGE_CREATE_TYPE_TITLE", string.Empty);
            }
        }

        /// <summary>
        /// Reads "MODEL_CHANGE_LOGIN_TYPE_TITLE". This is the last prefixed key; the remaining
        /// properties use their full names.
        /// </summary>
        public static string LOGIN_TYPE_TITLE
        {
            get
            {
                return MST_MESSAGE.GetStr("MODEL_CHANGE_LOGIN_TYPE_TITLE", string.Empty);
            }
        }

        /// <summary>
        /// The name already starts with MODEL_CHANGE_, so the key is "MODEL_CHANGE_COMPLETE_TITLE"
        /// as is.
        /// </summary>
        public static string MODEL_CHANGE_COMPLETE_TITLE
        {
            get
            {
                return MST_MESSAGE.GetStr("MODEL_CHANGE_COMPLETE_TITLE", string.Empty);
            }
        }

        /// <summary>
        /// Reads "MODEL_CHANGE_COMPLETE_MESSAGE" unchanged, paired with COMPLETE_TITLE.
        /// </summary>
        public static string MODEL_CHANGE_COMPLETE_MESSAGE
        {
            get
            {
                return MST_MESSAGE.GetStr("MODEL_CHANGE_COMPLETE_MESSAGE", string.Empty);
            }
        }

        /// <summary>
        /// The key equals the property name; the spaces after the name in the declaration have no
        /// effect on the lookup.
        /// </summary>
        public static string MODEL_CHANGE_CHECK_PASS_NOTES         
        {
            get
            {
                return MST_MESSAGE.GetStr("MODEL_CHANGE_CHECK_PASS_NOTES", string.Empty);
            }
        }

        /// <summary>
        /// Reads "MODEL_CHANGE_VIEW_USER_ID" unchanged. It is distinct from the MODEL_CHANGE_*_ID
        /// keys above.
        /// </summary>
        public static string MODEL_CHANGE_VIEW_USER_ID         
        {
            get
            {
                return MST_MESSAGE.GetStr("MODEL_CHANGE_VIEW_USER_ID", string.Empty);
            }
        }

        /// <summary>
        /// Reads "MODEL_CHANGE_VIEW_USER_PW" unchanged, the last MODEL_CHANGE text.
        /// </summary>
        public static string MODEL_CHANGE_VIEW_USER_PW 
        {
            get
            {
                return MST_MESSAGE.GetStr("MODEL_CHANGE_VIEW_USER_PW", string.Empty);
            }
        }
    }

    public partial class CHARA
    {
        /// <summary>
        /// Throughout CHARA, each key is exactly the property name with no prefix. These rows share
        /// the flat key space used by BUTTON.CANCEL and the two unprefixed MODEL_CHANGE keys, so a
        /// new CHARA key must not reuse one of those strings.
        /// </summary>
        public static string NOSELECT_MEMBER_MESSAGE
        {
            get
            {
                return MST_MESSAGE.GetStr("NOSELECT_MEMBER_MESSAGE", string.Empty);
            }
        }

        /// <summary>
        /// Reads "NOT_SELECT_MORE_MESSAGE". It differs from NOSELECT_MEMBER_MESSAGE above in
        /// wording, so the two keys are easy to swap by mistake.
        /// </summary>
        public static string NOT_SELECT_MORE_MESSAGE
        {
            get
            {
                return MST_MESSAGE.GetStr("NOT_SELECT_MORE_MESSAGE", string.Empty);
            }
        }

        /// <summary>
        /// The key equals the property name, spelling included, so it must match the table row
        /// exactly.
        /// </summary>
        public static string SALE_MEMBER_CHEAK_MESSAGE
        {
            get
            {
                return MST_MESSAGE.GetStr("SALE_MEMBER_CHEAK_MESSAGE", string.Empty);
            }
        }

        /// <summary>
        /// Reads "SALE_SCOUT_MESSAGE". It is one of several SALE_* rows that are fetched
        /// separately, with no joining in this class.
        /// </summary>
        public static string SALE_SCOUT_MESSAGE
        {
            get
            {
                return MST_MESSAGE.GetStr("SALE_SCOUT_MESSAGE", string.Empty);
            }
        }

        /// <summary>
        /// Reads "SALE_NOTICE_MESSAGE". Any combining with the SALE_NOTICE_AND rows below happens
        /// in callers, not here.
        /// </summary>
        public static string SALE_NOTICE_MESSAGE
        {
            get
            {
                return MST_MESSAGE.GetStr("SALE_NOTICE_MESSAGE", string.Empty);
            }
        }

        /// <summary>
        /// Reads "SALE_NOTICE_AND". The next property is the same key with _NEW_LINE appended and
        /// reads a different row.
        /// </summary>
        public static string SALE_NOTICE_AND
        {
            get
            {
                return MST_MESSAGE.GetStr("SALE_NOTICE_AND", string.Empty);
            }
        }

        /// <summary>
        /// Reads "SALE_NOTICE_AND_NEW_LINE". The getter returns the stored text unchanged; no line
        /// break is added in this code.
        /// </summary>
        public static string SALE_NOTICE_AND_NEW_LINE
        {
            get
            {
                return MST_MESSAGE.GetStr("SALE_NOTICE_AND_NEW_LINE", string.Empty);
            }
        }

        /// <summary>
        /// SALE_SR, SALE_SECRET and SALE_BROOCH are three fixed rows. Callers pick one by property,
        /// not by a computed key.
        /// </summary>
        public static string SALE_SR
        {
            get
            {
                return MST_MESSAGE.GetStr("SALE_SR", string.Empty);
            }
        }

        /// <summary>
        /// Reads "SALE_SECRET".
        /// </summary>
        public static string SALE_SECRET
        {
            get
            {
                return MST_MESSAGE.GetStr("SALE_SECRET", string.Empty);
            }
        }

        /// <summary>
        /// Reads "SALE_BROOCH". It is separate from BROOCH_SKILL_LEVEL_MAX further down.
        /// </summary>
        public static string SALE_BROOCH
        {
            get
            {
                return MST_MESSAGE.GetStr("SALE_BROOCH", string.Empty);
            }
        }

        /// <summary>
        /// Reads "SALE_NOT_SR_MESSAGE", distinct from SALE_SR despite the shared words.
        /// </summary>
        public static string SALE_NOT_SR_MESSAGE
        {
            get
            {
                return MST_MESSAGE.GetStr("SALE_NOT_SR_MESSAGE", string.Empty);
            }
        }

        /// <summary>
        /// Reads "SKILL_LEVEL_MAX_MESSAGE". BROOCH_SKILL_LEVEL_MAX is a different row.
        /// </summary>
        public static string SKILL_LEVEL_MAX_MESSAGE
        {
            get
            {
                return MST_MESSAGE.GetStr("SKILL_LEVEL_MAX_MESSAGE", string.Empty);
            }
        }

        /// <summary>
        /// SHORT_GOLD, SHORT_SOUL and SHORT_ITEM are three parallel rows, each with its own fixed
        /// key.
        /// </summary>
        public static string SHORT_GOLD_MESSAGE
        {
            get
            {
                return MST_MESSAGE.GetStr("SHORT_GOLD_MESSAGE", string.Empty);
            }
        }

        /// <summary>
        /// Reads "SHORT_SOUL_MESSAGE". It is unrelated in code to NEED_SOUL below.
        /// </summary>
        public static string SHORT_SOUL_MESSAGE
        {
            get
            {
                return MST_MESSAGE.GetStr("SHORT_SOUL_MESSAGE", string.Empty);
            }
        }

        /// <summary>
        /// Reads "SHORT_ITEM_MESSAGE".
        /// </summary>
        public static string SHORT_ITEM_MESSAGE
        {
            get
            {
                return MST_MESSAGE.GetStr("SHORT_ITEM_MESSAGE", string.Empty);
            }
        }

        /// <summary>
        /// Reads "HOME_SET_CHARA". HOME_RESET_CHARA, SET_HOME, SETTING_HOME and CANNOT_SET_HOME are
        /// all separate rows.
        /// </summary>
        public static string HOME_SET_CHARA
        {
            get
            {
                return MST_MESSAGE.GetStr("HOME_SET_CHARA", string.Empty);
            }
        }

        /// <summary>
        /// Reads "HOME_RESET_CHARA".
        /// </summary>
        public static string HOME_RESET_CHARA
        {
            get
            {
                return MST_MESSAGE.GetStr("HOME_RESET_CHARA", string.Empty);
            }
        }

        /// <summary>
        /// Reads "SKILL_EXP_GET" unchanged.
        /// </summary>
        public static string SKILL_EXP_GET
        {
            get
            {
                return MST_MESSAGE.GetStr("SKILL_EXP_GET", string.Empty);
            }
        }

        /// <summary>
        /// Reads "TRUST".
        /// </summary>
        public static string TRUST
        {
            get
            {
                return MST_MESSAGE.GetStr("TRUST", string.Empty);
            }
        }

        /// <summary>
        /// Reads "AVATAR_SKILL". It is distinct from AVATAR_NAME further down.
        /// </summary>
        public static string AVATAR_SKILL
        {
            get
            {
                return MST_MESSAGE.GetStr("AVATAR_SKILL", string.Empty);
            }
        }

        /// <summary>
        /// The tab texts are two fixed properties, _0 and _1. Nothing here maps a tab index to a
        /// key, so another tab needs another property and table row.
        /// </summary>
        public static string CHARA_TAB_0
        {
            get
            {
                return MST_MESSAGE.GetStr("CHARA_TAB_0", string.Empty);
            }
        }

        /// <summary>
        /// Reads "CHARA_TAB_1", the second of the two fixed tab rows.
        /// </summary>
        public static string CHARA_TAB_1
        {
            get
            {
                return MST_MESSAGE.GetStr("CHARA_TAB_1", string.Empty);
            }
        }

        /// <summary>
        /// Reads "CENTER_SKILL_TITLE". This is a different row from CHARA_NO_SKILL_NAME_CENTER
        /// further down.
        /// </summary>
        public static string CENTER_SKILL_TITLE
        {
            get
            {
                return MST_MESSAGE.GetStr("CENTER_SKILL_TITLE", string.Empty);
            }
        }

        /// <summary>
        /// Reads "NORMAL_SKILL_TITLE", the counterpart to CENTER_SKILL_TITLE.
        /// </summary>
        public static string NORMAL_SKILL_TITLE
        {
            get
            {
                return MST_MESSAGE.GetStr("NORMAL_SKILL_TITLE", string.Empty);
            }
        }

        /// <summary>
        /// Reads "CHARA_POWER_UP". The _MAX variant below is its own row.
        /// </summary>
        public static string CHARA_POWER_UP
        {
            get
            {
                return MST_MESSAGE.GetStr("CHARA_POWER_UP", string.Empty);
            }
        }

        /// <summary>
        /// Reads "CHARA_POWER_UP_MAX".
        /// </summary>
        public static string CHARA_POWER_UP_MAX
        {
            get
            {
                return MST_MESSAGE.GetStr("CHARA_POWER_UP_MAX", string.Empty);
            }
        }

        /// <summary>
        /// Reads "CHARA_OVER_SELECT" unchanged.
        /// </summary>
        public static string CHARA_OVER_SELECT
        {
            get
            {
                return MST_MESSAGE.GetStr("CHARA_OVER_SELECT", string.Empty);
            }
        }

        /// <summary>
        /// Reads "PUDDING_ITEM_SELECT_MESSAGE". It sits near HAVE_PUDDING_ITEM but is a separate
        /// row.
        /// </summary>
        public static string PUDDING_ITEM_SELECT_MESSAGE
        {
            get
            {
                return MST_MESSAGE.GetStr("PUDDING_ITEM_SELECT_MESSAGE", string.Empty);
            }
        }

        /// <summary>
        /// Reads "NO_STOCK_ITEM_MESSAGE".
        /// </summary>
        public static string NO_STOCK_ITEM_MESSAGE
        {
            get
            {
                return MST_MESSAGE.GetStr("NO_STOCK_ITEM_MESSAGE", string.Empty);
            }
        }

        /// <summary>
        /// Reads "HAVE_PUDDING_ITEM".
        /// </summary>
        public static string HAVE_PUDDING_ITEM
        {
            get
            {
                return MST_MESSAGE.GetStr("HAVE_PUDDING_ITEM", string.Empty);
            }
        }

        /// <summary>
        /// Reads "MEMBER_FAREWELL". It is paired in naming only with MEMBER_PRACTICE below.
        /// </summary>
        public static string MEMBER_FAREWELL
        {
            get
            {
                return MST_MESSAGE.GetStr("MEMBER_FAREWELL", string.Empty);
            }
        }

        /// <summary>
        /// Reads "MEMBER_PRACTICE".
        /// </summary>
        public static string MEMBER_PRACTICE
        {
            get
            {
                return MST_MESSAGE.GetStr("MEMBER_PRACTICE", string.Empty);
            }
        }

        /// <summary>
        /// Reads "STORAGE_EXPAND". Compare SORTAGE_OVERLIMIT below, whose key keeps a different
        /// spelling of the same word.
        /// </summary>
        public static string STORAGE_EXPAND
        {
            get
            {
                return MST_MESSAGE.GetStr("STORAGE_EXPAND", string.Empty);
            }
        }

        /// <summary>
        /// Reads "LIST_OVERLIMIT_MESSAGE" unchanged.
        /// </summary>
        public static string LIST_OVERLIMIT_MESSAGE
        {
            get
            {
                return MST_MESSAGE.GetStr("LIST_OVERLIMIT_MESSAGE", string.Empty);
            }
        }

        /// <summary>
        /// Reads "NO_SELECT_PARTNER".
        /// </summary>
        public static string NO_SELECT_PARTNER
        {
            get
            {
                return MST_MESSAGE.GetStr("NO_SELECT_PARTNER", string.Empty);
            }
        }

        /// <summary>
        /// Reads "NO_AROUSAL_MAX", not "CHARA_AROUSAL_MAX". The two are separate rows.
        /// </summary>
        public static string NO_AROUSAL_MAX
        {
            get
            {
                return MST_MESSAGE.GetStr("NO_AROUSAL_MAX", string.Empty);
            }
        }

        /// <summary>
        /// NO_OVERLIMIT, NO_OVERLIMIT_CHARA and NO_OVERLIMIT_ITEM are three rows distinguished only
        /// by their suffix.
        /// </summary>
        public static string NO_OVERLIMIT
        {
            get
            {
                return MST_MESSAGE.GetStr("NO_OVERLIMIT", string.Empty);
            }
        }

        /// <summary>
        /// Reads "NO_OVERLIMIT_CHARA".
        /// </summary>
        public static string NO_OVERLIMIT_CHARA
        {
            get
            {
                return MST_MESSAGE.GetStr("NO_OVERLIMIT_CHARA", string.Empty);
            }
        }

        /// <summary>
        /// Reads "NO_OVERLIMIT_ITEM".
        /// </summary>
        public static string NO_OVERLIMIT_ITEM
        {
            get
            {
                return MST_MESSAGE.GetStr("NO_OVERLIMIT_ITEM", string.Empty);
            }
        }

        /// <summary>
        /// These BUTTON_* keys are read through CHARA, not through the BUTTON class, so a search of
        /// BUTTON will not find them.
        /// </summary>
        public static string BUTTON_ITEM_CHECK
        {
            get
            {
                return MST_MESSAGE.GetStr("BUTTON_ITEM_CHECK", string.Empty);
            }
        }

        /// <summary>
        /// Reads "BUTTON_RUN_CHECK", distinct from BUTTON_UR_RUN_CHECK below.
        /// </summary>
        public static string BUTTON_RUN_CHECK
        {
            get
            {
                return MST_MESSAGE.GetStr("BUTTON_RUN_CHECK", string.Empty);
            }
        }

        /// <summary>
        /// Reads "BUTTON_UR_RUN_CHECK".
        /// </summary>
        public static string BUTTON_UR_RUN_CHECK
        {
            get
            {
                return MST_MESSAGE.GetStr("BUTTON_UR_RUN_CHECK", string.Empty);
            }
        }

        /// <summary>
        /// Reads "POSSIBLE_UR_RUN".
        /// </summary>
        public static string POSSIBLE_UR_RUN
        {
            get
            {
                return MST_MESSAGE.GetStr("POSSIBLE_UR_RUN", string.Empty);
            }
        }

        /// <summary>
        /// Reads "OVERLIMIT_TITLE". OVERLIMIT_UR_TITLE, OVERLIMIT_SSR and OVERLIMIT_UR are each
        /// separate rows.
        /// </summary>
        public static string OVERLIMIT_TITLE
        {
            get
            {
                return MST_MESSAGE.GetStr("OVERLIMIT_TITLE", string.Empty);
            }
        }

        /// <summary>
        /// Reads "OVERLIMIT_UR_TITLE".
        /// </summary>
        public static string OVERLIMIT_UR_TITLE
        {
            get
            {
                return MST_MESSAGE.GetStr("OVERLIMIT_UR_TITLE", string.Empty);
            }
        }

        /// <summary>
        /// Reads "NEED_SOUL", separate from NEED_EXP below.
        /// </summary>
        public static string NEED_SOUL
        {
            get
            {
                return MST_MESSAGE.GetStr("NEED_SOUL", string.Empty);
            }
        }

        /// <summary>
        /// Reads "OVER_LIMIT_TARGET_CHARA_TITLE". This key splits OVER_LIMIT with an underscore
        /// where most others write OVERLIMIT, so the exact string matters.
        /// </summary>
        public static string OVER_LIMIT_TARGET_CHARA_TITLE
        {
            get
            {
                return MST_MESSAGE.GetStr("OVER_LIMIT_TARGET_CHARA_TITLE", string.Empty);
            }
        }

        /// <summary>
        /// Reads "POWER_UP_TARGET_CHARA_TITLE".
        /// </summary>
        public static string POWER_UP_TARGET_CHARA_TITLE
        {
            get
            {
                return MST_MESSAGE.GetStr("POWER_UP_TARGET_CHARA_TITLE", string.Empty);
            }
        }

        /// <summary>
        /// Reads "NEED_EXP". It is distinct from NEED_NEXT_EXP_VALUE_FORMAT and FORMAT_EXP_NEXT.
        /// </summary>
        public static string NEED_EXP
        {
            get
            {
                return MST_MESSAGE.GetStr("NEED_EXP", string.Empty);
            }
        }

        /// <summary>
        /// Reads "POWER_UP_MATERIAL_CHARA_TITLE".
        /// </summary>
        public static string POWER_UP_MATERIAL_CHARA_TITLE
        {
            get
            {
                return MST_MESSAGE.GetStr("POWER_UP_MATERIAL_CHARA_TITLE", string.Empty);
            }
        }

        /// <summary>
        /// Reads "POWER_UP_BRILLIANT", paired with POWER_UP_GREAT below.
        /// </summary>
        public static string POWER_UP_BRILLIANT
        {
            get
            {
                return MST_MESSAGE.GetStr("POWER_UP_BRILLIANT", string.Empty);
            }
        }

        /// <summary>
        /// Reads "POWER_UP_GREAT".
        /// </summary>
        public static string POWER_UP_GREAT
        {
            get
            {
                return MST_MESSAGE.GetStr("POWER_UP_GREAT", string.Empty);
            }
        }

        /// <summary>
        /// Reads "CHARA_OVERLIMIT". The _LOCK variant below is a separate row.
        /// </summary>
        public static string CHARA_OVERLIMIT
        {
            get
            {
                return MST_MESSAGE.GetStr("CHARA_OVERLIMIT", string.Empty);
            }
        }

        /// <summary>
        /// Reads "CHARA_OVERLIMIT_LOCK".
        /// </summary>
        public static string CHARA_OVERLIMIT_LOCK
        {
            get
            {
                return MST_MESSAGE.GetStr("CHARA_OVERLIMIT_LOCK", string.Empty);
            }
        }

        /// <summary>
        /// Reads "CHARA_SELECT_LOCK", separate from CHARA_LOCK further down.
        /// </summary>
        public static string CHARA_SELECT_LOCK
        {
            get
            {
                return MST_MESSAGE.GetStr("CHARA_SELECT_LOCK", string.Empty);
            }
        }

        /// <summary>
        /// The key keeps the SORTAGE spelling, unlike STORAGE_EXPAND, so it must stay exactly as
        /// written to match its row.
        /// </summary>
        public static string SORTAGE_OVERLIMIT
        {
            get
            {
                return MST_MESSAGE.GetStr("SORTAGE_OVERLIMIT", string.Empty);
            }
        }

        /// <summary>
        /// Reads "CHARA_OVER_UR_AROUSAL_MEMBER". CHARA_OVER_UR_AROUSAL, without _MEMBER, is a
        /// different row.
        /// </summary>
        public static string CHARA_OVER_UR_AROUSAL_MEMBER
        {
            get
            {
                return MST_MESSAGE.GetStr("CHARA_OVER_UR_AROUSAL_MEMBER", string.Empty);
            }
        }

        /// <summary>
        /// The key's spelling (AROUSL) differs from CHARA_AROUSAL and must be kept as is.
        /// CHARA_UNDER_SSR_AROUSL is the variant without _MEMBER.
        /// </summary>
        public static string CHARA_UNDER_SSR_AROUSL_MEMBER
        {
            get
            {
                return MST_MESSAGE.GetStr("CHARA_UNDER_SSR_AROUSL_MEMBER", string.Empty);
            }
        }

        /// <summary>
        /// Reads "CHARA_AROUSAL". The _LOCK and _MAX variants follow as separate rows.
        /// </summary>
        public static string CHARA_AROUSAL
        {
            get
            {
                return MST_MESSAGE.GetStr("CHARA_AROUSAL", string.Empty);
            }
        }

        /// <summary>
        /// Reads "CHARA_AROUSAL_LOCK".
        /// </summary>
        public static string CHARA_AROUSAL_LOCK
        {
            get
            {
                return MST_MESSAGE.GetStr("CHARA_AROUSAL_LOCK", string.Empty);
            }
        }

        /// <summary>
        /// Reads "CHARA_AROUSAL_MAX", distinct from NO_AROUSAL_MAX.
        /// </summary>
        public static string CHARA_AROUSAL_MAX
        {
            get
            {
                return MST_MESSAGE.GetStr("CHARA_AROUSAL_MAX", string.Empty);
            }
        }

        /// <summary>
        /// Reads "CHARA_SKILL". It is unrelated in code to the CHARA_NO_SKILL* rows below.
        /// </summary>
        public static string CHARA_SKILL
        {
            get
            {
                return MST_MESSAGE.GetStr("CHARA_SKILL", string.Empty);
            }
        }

        /// <summary>
        /// Reads "CHARA_NO_SKILL_NAME_CENTER", paired with the _NORMAL variant below.
        /// </summary>
        public static string CHARA_NO_SKILL_NAME_CENTER
        {
            get
            {
                return MST_MESSAGE.GetStr("CHARA_NO_SKILL_NAME_CENTER", string.Empty);
            }
        }

        /// <summary>
        /// Reads "CHARA_NO_SKILL_NAME_NORMAL".
        /// </summary>
        public static string CHARA_NO_SKILL_NAME_NORMAL
        {
            get
            {
                return MST_MESSAGE.GetStr("CHARA_NO_SKILL_NAME_NORMAL", string.Empty);
            }
        }

        /// <summary>
        /// Reads "CHARA_NO_SKILL". The _DESCRIPTION variant below is a separate row.
        /// </summary>
        public static string CHARA_NO_SKILL
        {
            get
            {
                return MST_MESSAGE.GetStr("CHARA_NO_SKILL", string.Empty);
            }
        }

        /// <summary>
        /// Reads "CHARA_NO_SKILL_DESCRIPTION".
        /// </summary>
        public static string CHARA_NO_SKILL_DESCRIPTION
        {
            get
            {
                return MST_MESSAGE.GetStr("CHARA_NO_SKILL_DESCRIPTION", string.Empty);
            }
        }

        /// <summary>
        /// Reads "CHARA_OVER_UR_AROUSAL", the variant without _MEMBER.
        /// </summary>
        public static string CHARA_OVER_UR_AROUSAL
        {
            get
            {
                return MST_MESSAGE.GetStr("CHARA_OVER_UR_AROUSAL", string.Empty);
            }
        }

        /// <summary>
        /// Reads "CHARA_UNDER_SSR_AROUSL", keeping the same spelling as its _MEMBER counterpart.
        /// </summary>
        public static string CHARA_UNDER_SSR_AROUSL
        {
            get
            {
                return MST_MESSAGE.GetStr("CHARA_UNDER_SSR_AROUSL", string.Empty);
            }
        }

        /// <summary>
        /// Reads "STATUS_SWITCH".
        /// </summary>
        public static string STATUS_SWITCH
        {
            get
            {
                return MST_MESSAGE.GetStr("STATUS_SWITCH", string.Empty);
            }
        }

        /// <summary>
        /// Reads "CHARA_LOCK".
        /// </summary>
        public static string CHARA_LOCK
        {
            get
            {
                return MST_MESSAGE.GetStr("CHARA_LOCK", string.Empty);
            }
        }

        /// <summary>
        /// Reads "SET_HOME". It differs from HOME_SET_CHARA only in word order and is a separate
        /// row.
        /// </summary>
        public static string SET_HOME
        {
            get
            {
                return MST_MESSAGE.GetStr("SET_HOME", string.Empty);
            }
        }

        /// <summary>
        /// Reads "SETTING_HOME".
        /// </summary>
        public static string SETTING_HOME
        {
            get
            {
                return MST_MESSAGE.GetStr("SETTING_HOME", string.Empty);
            }
        }

        /// <summary>
        /// Reads "BACK_STAGE_BUTTON". Although named like a button text, it lives in CHARA.
        /// </summary>
        public static string BACK_STAGE_BUTTON
        {
            get
            {
                return MST_MESSAGE.GetStr("BACK_STAGE_BUTTON", string.Empty);
            }
        }

        /// <summary>
        /// Reads "AVATAR_NAME".
        /// </summary>
        public static string AVATAR_NAME
        {
            get
            {
                return MST_MESSAGE.GetStr("AVATAR_NAME", string.Empty);
            }
        }

        /// <summary>
        /// The text is returned as GetStr gives it. Despite FORMAT in the name, no formatting is
        /// applied here, so any value substitution must happen in the caller.
        /// </summary>
        public static string NEED_NEXT_EXP_VALUE_FORMAT
        {
            get
            {
                return MST_MESSAGE.GetStr("NEED_NEXT_EXP_VALUE_FORMAT", string.Empty);
            }
        }

        /// <summary>
        /// As with NEED_NEXT_EXP_VALUE_FORMAT, only the raw string is fetched. The two keys are
        /// separate rows.
        /// </summary>
        public static string FORMAT_EXP_NEXT
        {
            get
            {
                return MST_MESSAGE.GetStr("FORMAT_EXP_NEXT", string.Empty);
            }
        }

        /// <summary>
        /// Reads "BROOCH_SKILL_LEVEL_MAX", distinct from SKILL_LEVEL_MAX_MESSAGE.
        /// </summary>
        public static string BROOCH_SKILL_LEVEL_MAX
        {
            get
            {
                return MST_MESSAGE.GetStr("BROOCH_SKILL_LEVEL_MAX", string.Empty);
            }
        }

        /// <summary>
        /// Reads "CHECK_PLAY_CHARA_ANIMATION", paired with SKIP_CHARA_ANIMATION below.
        /// </summary>
        public static string CHECK_PLAY_CHARA_ANIMATION
        {
            get
            {
                return MST_MESSAGE.GetStr("CHECK_PLAY_CHARA_ANIMATION", string.Empty);
            }
        }

        /// <summary>
        /// Reads "SKIP_CHARA_ANIMATION".
        /// </summary>
        public static string SKIP_CHARA_ANIMATION
        {
            get
            {
                return MST_MESSAGE.GetStr("SKIP_CHARA_ANIMATION", string.Empty);
            }
        }

        /// <summary>
        /// LIST_FORMATION, LIST_POWERUP and LIST_AROUSAL are three fixed rows. Note POWERUP here is
        /// one word, unlike the POWER_UP keys above.
        /// </summary>
        public static string LIST_FORMATION_MESSAGE
        {
            get
            {
                return MST_MESSAGE.GetStr("LIST_FORMATION_MESSAGE", string.Empty);
            }
        }

        /// <summary>
        /// Reads "LIST_POWERUP_MESSAGE", with POWERUP written as one word.
        /// </summary>
        public static string LIST_POWERUP_MESSAGE
        {
            get
            {
                return MST_MESSAGE.GetStr("LIST_POWERUP_MESSAGE", string.Empty);
            }
        }

        /// <summary>
        /// Reads "LIST_AROUSAL_MESSAGE".
        /// </summary>
        public static string LIST_AROUSAL_MESSAGE
        {
            get
            {
                return MST_MESSAGE.GetStr("LIST_AROUSAL_MESSAGE", string.Empty);
            }
        }

        /// <summary>
        /// Reads "EPISODE_TITLE".
        /// </summary>
        public static string EPISODE_TITLE
        {
            get
            {
                return MST_MESSAGE.GetStr("EPISODE_TITLE", string.Empty);
            }
        }

        /// <summary>
        /// Reads "TURNING_MESSAGE", paired with TURNING_STAMP below.
        /// </summary>
        public static string TURNING_MESSAGE
        {
            get
            {
                return MST_MESSAGE.GetStr("TURNING_MESSAGE", string.Empty);
            }
        }

        /// <summary>
        /// Reads "TURNING_STAMP".
        /// </summary>
        public static string TURNING_STAMP
        {
            get
            {
                return MST_MESSAGE.GetStr("TURNING_STAMP", string.Empty);
            }
        }

        /// <summary>
        /// Reads "OVERLIMIT_SSR". It is separate from OVERLIMIT_TITLE and OVERLIMIT_UR_TITLE.
        /// </summary>
        public static string OVERLIMIT_SSR
        {
            get
            {
                return MST_MESSAGE.GetStr("OVERLIMIT_SSR", string.Empty);
            }
        }

        /// <summary>
        /// Reads "OVERLIMIT_UR".
        /// </summary>
        public static string OVERLIMIT_UR
        {
            get
            {
                return MST_MESSAGE.GetStr("OVERLIMIT_UR", string.Empty);
            }
        }

        /// <summary>
        /// Reads "FULL_VIEW".
        /// </summary>
        public static string FULL_VIEW
        {
            get
            {
                return MST_MESSAGE.GetStr("FULL_VIEW", string.Empty);
            }
        }

        /// <summary>
        /// Reads "UN_READ".
        /// </summary>
        public static string UN_READ
        {
            get
            {
                return MST_MESSAGE.GetStr("UN_READ", string.Empty);
            }
        }

        /// <summary>
        /// Reads the bare key "SEND". Like other short unprefixed keys, it would be shared by any
        /// other class reading the same string.
        /// </summary>
        public static string SEND
        {
            get
            {
                return MST_MESSAGE.GetStr("SEND", string.Empty);
            }
        }

        /// <summary>
        /// Reads "CANNOT_SET_HOME".
        /// </summary>
        public static string CANNOT_SET_HOME
        {
            get
            {
                return MST_MESSAGE.GetStr("CANNOT_SET_HOME", string.Empty);
            }
        }

        /// <summary>
        /// Reads "CHARA_STORAGE_BUTTON_NAME". The two TRANSITION_* button names below are separate
        /// rows.
        /// </summary>
        public static string CHARA_STORAGE_BUTTON_NAME
        {
            get
            {
                return MST_MESSAGE.GetStr("CHARA_STORAGE_BUTTON_NAME", string.Empty);
            }
        }

        /// <summary>
        /// Reads "TRANSITION_CHARA_STORAGE_BUTTON_NAME".
        /// </summary>
        public static string TRANSITION_CHARA_STORAGE_BUTTON_NAME
        {
            get
            {
                return MST_MESSAGE.GetStr("TRANSITION_CHARA_STORAGE_BUTTON_NAME", string.Empty);
            }
        }

        /// <summary>
        /// Reads "TRANSITION_CHARA_LIST_BUTTON_NAME".
        /// </summary>
        public static string TRANSITION_CHARA_LIST_BUTTON_NAME
        {
            get
            {
                return MST_MESSAGE.GetStr("TRANSITION_CHARA_LIST_BUTTON_NAME", string.Empty);
            }
        }

        /// <summary>
        /// Reads "NOTICE_CHARA_MOVE". It is distinct from NOTICE_AUTO_MOVE_TO_CHARA_STORAGE.
        /// </summary>
        public static string NOTICE_CHARA_MOVE
        {
            get
            {
                return MST_MESSAGE.GetStr("NOTICE_CHARA_MOVE", string.Empty);
            }
        }

        /// <summary>
        /// Each move direction has a button-text row and a message row, all four fetched by
        /// separate properties.
        /// </summary>
        public static string MOVE_TO_STORAGE_BUTTON_TEXT
        {
            get
            {
                return MST_MESSAGE.GetStr("MOVE_TO_STORAGE_BUTTON_TEXT", string.Empty);
            }
        }

        /// <summary>
        /// Reads "MOVE_TO_STORAGE_MESSAGE".
        /// </summary>
        public static string MOVE_TO_STORAGE_MESSAGE
        {
            get
            {
                return MST_MESSAGE.GetStr("MOVE_TO_STORAGE_MESSAGE", string.Empty);
            }
        }

        /// <summary>
        /// Reads "NOTICE_CANNOT_EXPAND_CHARA_STORAGE". It is separate from STORAGE_EXPAND and
        /// SELECT_EXPAND_MESSAGE.
        /// </summary>
        public static string NOTICE_CANNOT_EXPAND_CHARA_STORAGE
        {
            get
            {
                return MST_MESSAGE.GetStr("NOTICE_CANNOT_EXPAND_CHARA_STORAGE", string.Empty);
            }
        }

        /// <summary>
        /// Reads "MOVE_TO_CHARA_LIST_BUTTON_TEXT".
        /// </summary>
        public static string MOVE_TO_CHARA_LIST_BUTTON_TEXT
        {
            get
            {
                return MST_MESSAGE.GetStr("MOVE_TO_CHARA_LIST_BUTTON_TEXT", string.Empty);
            }
        }

        /// <summary>
        /// Reads "MOVE_TO_CHARA_LIST_MESSAGE".
        /// </summary>
        public static string MOVE_TO_CHARA_LIST_MESSAGE
        {
            get
            {
                return MST_MESSAGE.GetStr("MOVE_TO_CHARA_LIST_MESSAGE", string.Empty);
            }
        }

        /// <summary>
        /// Reads "NOTICE_AUTO_MOVE_TO_CHARA_STORAGE".
        /// </summary>
        public static string NOTICE_AUTO_MOVE_TO_CHARA_STORAGE
        {
            get
            {
                return MST_MESSAGE.GetStr("NOTICE_AUTO_MOVE_TO_CHARA_STORAGE", string.Empty);
            }
        }

        /// <summary>
        /// This is the last CHARA text; its key is the property name unchanged. Because CHARA is
        /// partial, more properties following the same pattern can be added in another file.
        /// </summary>
        public static string SELECT_EXPAND_MESSAGE
        {
            get
            {
                return MST_MESSAGE.GetStr("SELECT_EXPAND_MESSAGE", string.Empty);
            }
        }

    }
}
