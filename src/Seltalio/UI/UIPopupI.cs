/*
 * Popup base shown and hidden by activating or deactivating its game object; subclasses may
 * override Open.
 */
using UnityEngine;

namespace Seltalio.UI
{
    public class UIPopupI : MonoBehaviour
    {
        public virtual void Open()
        {
            gameObject.SetActive(true);
        }

        public void Close()
        {
            gameObject.SetActive(false);
        }
    }
}
