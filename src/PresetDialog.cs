/*
 * Builds the game's stock dialogs from two templates. The message template has a single OK button,
 * and the confirm template has OK then Cancel buttons and optional extra content. The Basic and
 * Create entries return an unshown DialogBuilder for the caller to show, while the Show entries
 * call Show themselves. Every text comes from Locale.t keys, some with a named placeholder and its
 * value. The double confirm chains two confirm dialogs, and the second is built only when the
 * first is accepted.
 */
using System;
using UnityEngine;

/// <summary>
/// The game's stock dialogs. Basic and Create return a DialogBuilder to show; Show shows at once.
/// A double confirm asks twice before it runs its confirm action; a cancel at either step runs
/// the cancel action.
/// </summary>
public static class PresetDialog
{
    /// <summary>
    /// Only fills in the builder. The caller must call Show, and onOK is passed straight to
    /// AddButton as the OK button's action.
    /// </summary>
    static DialogBuilder _Message(string title, string message, Action onOK)
    {
        var builder = new DialogBuilder();
        builder.SetTitle(title);
        builder.SetMessage(message);
        builder.AddButton(Locale.t("LABEL_OK"), onOK);
        return builder;
    }

    /// <summary>
    /// Buttons are added OK first, then Cancel. The content may be null, as every caller but the
    /// friend request and the committee dialogs passes it, and it is handed to SetContent as it is.
    /// </summary>
    static DialogBuilder _Confirm(string title, string message, GameObject content, Action onConfirm, Action onCancel)
    {
        var builder = new DialogBuilder();
        builder.SetTitle(title);
        builder.SetMessage(message);
        builder.SetContent(content);
        builder.AddButton(Locale.t("LABEL_OK"), onConfirm);
        builder.AddButton(Locale.t("LABEL_CANCEL"), onCancel);
        return builder;
    }

    /// <summary>
    /// The first dialog's OK action builds and shows a second dialog with the same title, the
    /// DIALOG_DOUBLE_CONFIRM message and no content, so onConfirm runs only from the second OK.
    /// Both dialogs get the same onCancel, so it runs whichever dialog is cancelled. Nothing is
    /// returned because the first dialog is shown here.
    /// </summary>
    static void _DoubleConfirm(string title, string message, GameObject content, Action onConfirm, Action onCancel)
    {
        _Confirm(title, message, content,
                 () => _Confirm(title, Locale.t("DIALOG_DOUBLE_CONFIRM"), null, onConfirm, onCancel).Show(),
                 onCancel).Show();
    }

    /// <summary>
    /// An empty string is passed as the title here.
    /// </summary>
    public static class Basic
    {
        public static DialogBuilder MessageOK(string message, Action onOK)
        {
            return _Message("", message, onOK);
        }
    }

    /// <summary>
    /// All social dialogs share the DIALOG_50 title key. These only build, so the caller decides
    /// when to show them.
    /// </summary>
    public static class Create
    {
        public static DialogBuilder Social_Send_Friend_Request(GameObject option, Action onConfirm, Action onCancel)
        {
            return _Confirm(Locale.t("DIALOG_50"), Locale.t("DIALOG_FRIEND_REQUEST"), option, onConfirm, onCancel);
        }

        public static DialogBuilder Social_Friends_Full(Action onOK)
        {
            return _Message(Locale.t("DIALOG_50"), Locale.t("DIALOG_FRIENDS_FULL"), onOK);
        }

        public static DialogBuilder Social_Target_Friends_Full(Action onOK)
        {
            return _Message(Locale.t("DIALOG_50"), Locale.t("DIALOG_TARGET_FRIENDS_FULL"), onOK);
        }

        public static DialogBuilder Social_Send_Friend_Request_Complete(Action onOK)
        {
            return _Message(Locale.t("DIALOG_50"), Locale.t("DIALOG_FRIEND_REQUEST_SENT"), onOK);
        }

        public static DialogBuilder Social_Friend_Request_Target_List_Full(Action onOK)
        {
            return _Message(Locale.t("DIALOG_50"), Locale.t("DIALOG_TARGET_REQUESTS_FULL"), onOK);
        }

        public static DialogBuilder Network_Failed(Action onOK)
        {
            return _Message(Locale.t("DIALOG_NETWORK"), Locale.t("DIALOG_NETWORK_FAILED"), onOK);
        }

        public static DialogBuilder Shop_Stamina_Full(Action onOK)
        {
            return _Message(Locale.t("DIALOG_SHOP"), Locale.t("DIALOG_STAMINA_FULL"), onOK);
        }

        public static DialogBuilder Shop_MultiPlay_Stamina_Full(Action onOK)
        {
            return _Message(Locale.t("DIALOG_SHOP"), Locale.t("DIALOG_MULTIPLAY_STAMINA_FULL"), onOK);
        }
    }

    /// <summary>
    /// Each method here builds and shows its dialog at once and returns nothing.
    /// </summary>
    public static class Show
    {
        public static void Action_Fail(Action onOK)
        {
            _Message("", Locale.t("DIALOG_ACTION_FAIL"), onOK).Show();
        }

        public static void Guild_Double_Confirm_Promote_Committee_Punishment(Helper helper, GameObject option, Action onConfirm, Action onCancel)
        {
            // The player's name goes to Locale.t as the value for "@name", and helper.name is read
            // at once, so a null helper throws here before any dialog appears.
            _DoubleConfirm(Locale.t("LABEL_210"), Locale.t("DIALOG_PROMOTE_COMMITTEE", "@name", helper.name), option, onConfirm, onCancel);
        }

        public static void Guild_Double_Confirm_Demote_Committee_Punishment(Helper helper, GameObject option, Action onConfirm, Action onCancel)
        {
            _DoubleConfirm(Locale.t("LABEL_410"), Locale.t("DIALOG_DEMOTE_COMMITTEE", "@name", helper.name), option, onConfirm, onCancel);
        }

        public static void Guild_Double_Confirm_Kick_Without_Punishment(string name, Action onConfirm, Action onCancel)
        {
            _DoubleConfirm(Locale.t("LABEL_203"), Locale.t("DIALOG_KICK_MEMBER", "@name", name), null, onConfirm, onCancel);
        }

        public static void Guild_Kick_PenaltyRequired(int coins, Action onConfirm, Action onCancel)
        {
            _Confirm(Locale.t("LABEL_203"), Locale.t("DIALOG_KICK_PENALTY", "@coins", coins), null, onConfirm, onCancel).Show();
        }
    }
}
