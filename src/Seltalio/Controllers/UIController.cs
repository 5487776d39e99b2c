/*
 * Single UI controller reached through the static instance, which GameController.Start assigns;
 * objective notification texts are queued in arrival order and each is logged with its category.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Seltalio.Controllers
{
    public enum NotificationCategories
    {
        Objective,
    }

    public class UIController : MonoBehaviour
    {
        public static UIController instance;

        public readonly Queue<string> notifications = new Queue<string>();

        public void CreateObjectiveNotification(string text, NotificationCategories categories, Sprite sprite)
        {
            notifications.Enqueue(text);
            Debug.Log("[" + categories + " notification] " + text);
        }
    }
}
