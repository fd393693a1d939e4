using System;
using System.Collections.Generic;
using ResourcesManager;
using TOS;
using UnityEngine;

/// <summary>
/// Builds a dialog: a title, a message and a row of buttons. Each button closes the dialog and
/// runs its action; the back key taps the last one.
/// </summary>
public class DialogBuilder
{
    public class Dialog : MonoBehaviour
    {
        public TextContent title_TC;
        public TextContent message_TC;
        public Transform buttonContainer_T;
    }

    struct ButtonData
    {
        public string label;
        public Action action;
        public bool playSound;
    }

    string _title = "";
    string _message = "";
    GameObject _content;
    readonly List<ButtonData> _buttons = new List<ButtonData>();

    public void SetTitle(string title)
    {
        _title = title;
    }

    public void SetMessage(string message)
    {
        _message = message;
    }

    /// <summary>
    /// Shows the object between the message and the buttons; it closes with the dialog.
    /// </summary>
    public void SetContent(GameObject content)
    {
        _content = content;
    }

    public void AddButton(string label, Action action = null, bool playSound = true)
    {
        _buttons.Add(new ButtonData { label = label, action = action, playSound = playSound });
    }

    public Dialog Show()
    {
        var dialog = PrefabLoader.Load<Dialog>(PrefabLoader.ID.Dialog_Prefab);
        dialog.title_TC.Text = _title;
        dialog.message_TC.Text = _message;
        if (_content != null)
        {
            _content.transform.parent = dialog.transform;
            _content.transform.localPosition = new Vector3(0f, -10f, -10f);
        }
        for (int i = 0; i < _buttons.Count; i++)
        {
            ButtonData data = _buttons[i];
            var button = PrefabLoader.Load<Button>(PrefabLoader.ID.Button_Prefab, dialog.buttonContainer_T, new Vector3((i - (_buttons.Count - 1) / 2f) * 220f, 0f, 0f));
            button.GetComponentInChildren<TextContent>().Text = data.label;
            button.onTap = () =>
            {
                if (data.playSound)
                    AudioController.sfx.Play(SfxId.MENUOPTION_CLICK);
                UnityEngine.Object.Destroy(dialog.gameObject);
                if (data.action != null)
                    data.action();
            };
            if (i == _buttons.Count - 1)
                SoftEngine.ViewController.Overlay(dialog.gameObject, button.Tap);
        }
        return dialog;
    }
}
