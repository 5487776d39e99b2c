/*
 * Component on a rift's game object: it keeps the rift it shows and whether corruption is
 * displayed, and raises onCompletedRift when tapped.
 */
using System;
using Seltalio.Common.Extensions;
using UnityEngine;

namespace Seltalio.Controllers
{
    public class RiftController : MonoBehaviour
    {
        public Rift rift;

        public bool corruptionVisible { get; private set; }

        public event Action onCompletedRift;

        public void SetRift(Rift rift)
        {
            this.rift = rift;
        }

        public void EnableCorruption()
        {
            corruptionVisible = true;
        }

        public void DisableCorruption()
        {
            corruptionVisible = false;
        }

        // The player closes the rift by tapping it.
        private void OnMouseDown()
        {
            // With no subscriber the tap does nothing.
            onCompletedRift.SafeInvoke();
        }
    }
}
