/*
 * Popup that, on opening, creates its leather background module and wires the module's close
 * button to the popup's Close. The context menu entry lets the same loading run from the editor.
 */
using Seltalio.Controllers;
using Seltalio.data;
using Seltalio.data.strings;
using Seltalio.UI;
using UnityEngine;

public class WarchestInfoPopup : UIPopupI 
{
    private LeatherBackgroundModule _bg = null;

    [ContextMenu("Load Required Modules")]
    private void LoadRequiredModules()
    {
        // The null check keeps reopening from creating a second background module.
        if (_bg == null)
        {
            _bg = ModuleFactory.CreateModule<LeatherBackgroundModule>(this.gameObject, string.Empty);
            _bg.SetCloseButtonCallback(this.Close);
        }
    }

    public override void Open()
    {
        base.Open();

        LoadRequiredModules();
    }
}
