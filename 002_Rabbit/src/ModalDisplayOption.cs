/*
 * Display settings for a modal. They hold a string-keyed content dictionary, a per-button-type
 * dictionary of ModalBtnOption, a color that defaults to Blue, and flags and callbacks for the
 * code that shows and hides modals. Both constructors guarantee DONE, CANCEL and NONE button
 * entries, filling any missing one with a do-nothing option bound back to this object. The second
 * constructor keeps the caller's dictionaries themselves, fills missing content keys from
 * _default, and adds the missing entries to those same dictionaries.
 */
using System.Collections.Generic;

public class ModalDisplayOption : DisplayOption
{
    /// <summary>
    /// Keys read by ModalController are title, message, fontSize and size.
    /// </summary>
    public Dictionary<string, object> option;
    /// <summary>
    /// ModalController binds these options to the buttons serialized under the same BTN_TYPE.
    /// </summary>
    public Dictionary<BTN_TYPE, ModalBtnOption> action;

    public ModalColor ModalColor { get; set; }

    /// <summary>
    /// Set by ModalController when it appears.
    /// </summary>
    public ModalController Modal { get; set; }

    public System.Action Callback { get; set; }

    /// <summary>
    /// Rebuilt in each constructor, so each instance binds only its own default options to itself.
    /// </summary>
    private readonly Dictionary<BTN_TYPE, ModalBtnOption> defaultActions;

    /// <summary>
    /// 継続するモーダルかどうか
    /// こちらがtrueの時、指定したからのモーダルは閉じません
    /// </summary>
    public bool isContinuityModal { get; private set; }

    /// <summary>
    /// システムモーダルか
    /// </summary>
    public bool IsSystemModal { get; set; }

    /// <summary>
    /// モーダルを消す
    /// </summary>
    public bool IsHideModal   { get; set; }

    public System.Action<List<int>> CharaSelectAction { get; set; }

    /// <summary>
    /// ボタン初期化
    /// </summary>
    /// <param name="prefabPath"></param>
    /// <param name="isContinuityModal"></param>
    public ModalDisplayOption(string prefabPath, bool isContinuityModal = false)
    {
        defaultActions = new Dictionary<BTN_TYPE, ModalBtnOption>
        {
            {
                BTN_TYPE.DONE, new ModalBtnOption(MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.DONE, (t) => {})
            },
            {
                BTN_TYPE.CANCEL, new ModalBtnOption(MESSAGE_DEFINE.BUTTON.CANCEL, APP_DEFINE.SE_ID.CANCEL, (t) => {})
            },
            {
                BTN_TYPE.NONE, new ModalBtnOption(MESSAGE_DEFINE.BUTTON.NONE, APP_DEFINE.SE_ID.NONE, (t) => { })
            },
        };

        _prefabPath = prefabPath;
        option = new Dictionary<string, object>();
        action = new Dictionary<BTN_TYPE, ModalBtnOption>();

        ModalColor = ModalColor.Blue;

        // Here action starts empty, so all three defaults are added.
        foreach (var defaultAction in defaultActions)
        {
            if (!action.ContainsKey(defaultAction.Key))
            {
                var addAction = defaultAction.Value;
                addAction.SetModalDisplayOption(this);
                action.Add(defaultAction.Key, addAction);
            }
        }

        // Only the constructors can set this flag.
        this.isContinuityModal = isContinuityModal;
    }

    /// <param name="option"></param>
    /// <param name="action"></param>
    /// <param name="isContinuityModal"></param>
    public ModalDisplayOption(string prefabPath, Dictionary<string, object> option, Dictionary<BTN_TYPE, ModalBtnOption> action, bool isContinuityModal = false)
    {
        defaultActions = new Dictionary<BTN_TYPE, ModalBtnOption>
        {
            {
                BTN_TYPE.DONE, new ModalBtnOption(MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.DONE, (t) => {})
            },
            {
                BTN_TYPE.CANCEL, new ModalBtnOption(MESSAGE_DEFINE.BUTTON.CANCEL, APP_DEFINE.SE_ID.CANCEL, (t) => {})
            },
            {
                BTN_TYPE.NONE, new ModalBtnOption(MESSAGE_DEFINE.BUTTON.NONE, APP_DEFINE.SE_ID.NONE, (t) => {})
            },
        };

        _prefabPath = prefabPath;
        this.option = option;
        // Both dictionaries are kept by reference, so the defaults added below also appear in the
        // caller's dictionaries. Neither may be null.
        this.action = action;

        ModalColor = ModalColor.Blue;
        this.isContinuityModal = isContinuityModal;

        // Only missing keys are filled, so the caller's values win over _default.
        foreach (var defaultOpt in _default)
        {
            if (!this.option.ContainsKey(defaultOpt.Key))
            {
                this.option.Add(defaultOpt.Key, defaultOpt.Value);
            }
        }

        foreach (var defaultAction in defaultActions)
        {
            // Caller-supplied entries stay as given. ModalController binds them to the option when
            // it wires the buttons.
            if (!this.action.ContainsKey(defaultAction.Key))
            {
                var addAction = defaultAction.Value;
                addAction.SetModalDisplayOption(this);
                this.action.Add(defaultAction.Key, addAction);
            }
        }
    }
}
