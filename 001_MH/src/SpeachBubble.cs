/*
 * Types a line into a bubble one character at a time. A tap first speeds the typing up; once
 * typing is done, a tap closes the bubble and runs the callback given to Init.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SpeachBubble : MH.GuiController
{
    [SerializeField]
    private Text textLabel;
    [SerializeField]
    private GameObject arrow;

    private float _charachterDelay = 1.0f;
    private bool _done;
    private Action _OnClose = () => { };

    #region PointerDown
    public void OnPointerDown(BaseEventData data)
    {
        if (!_done)
            _charachterDelay = 0.125f;
        else
        {
            Close();
            _OnClose();
        }
    }
    #endregion

    public void Next()
    {
        Close();
        _OnClose();
    }

    public void Init(string text, bool arrowVisible, Action onClose)
    {
        arrow.SetActive(arrowVisible);
        _OnClose = onClose;
        StartCoroutine(Print(text));
    }

    private IEnumerator Print(string text)
    {
        // Runs to Length inclusive, so the first step shows nothing and the last shows the whole
        // text. Each step waits 0.025 s, or about 0.003 s after a tap sets the delay to 0.125.
        for (int i = 0; i < (text.Length + 1); i++)
        {
            textLabel.text = text.Substring(0, i);
            yield return new WaitForSeconds(0.025f * _charachterDelay);
        }
        _done = true;
    }
}
