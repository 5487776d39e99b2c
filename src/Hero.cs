/*
 * Global hero state set by GameController.Start; isInsideDungeon reads the current zone, so the
 * world must exist first.
 */
using Seltalio.data;
using UnityEngine;

public static class Hero
{
    public static GameObject ingameModel;
    public static QuestManager questManager;

    public static bool isInsideDungeon
    {
        get { return GameController.world.currentZone.currentDungeon != null; }
    }
}
