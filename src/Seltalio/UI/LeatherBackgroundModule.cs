/*
 * Holds one close-button callback; a click calls it when set, and setting another replaces the
 * previous one.
 */
using System;
using Seltalio.Common.Extensions;
using UnityEngine;

namespace Seltalio.UI
{
    public class LeatherBackgroundModule : MonoBehaviour
    {
        private Action _onCloseButton;

        public void SetCloseButtonCallback(Action callback)
        {
            _onCloseButton = callback;
        }

        public void OnCloseButtonClicked()
        {
            _onCloseButton.SafeInvoke();
        }
    }
}
