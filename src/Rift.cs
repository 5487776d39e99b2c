/*
 * Represents a rift as a serializable tribal entity carrying its spawn settings. CreateVisual asks
 * RiftFactory for the scene object, which also assigns controller. It then applies the current
 * corruption state and calls Setup. Setup hooks the controller's completion: the rift is marked
 * finished, the map point and onCompletedRift events fire, and a Close quest event is raised.
 * hasVisual guards creation and destruction so each runs once per state change.
 */
using System;
using System.Linq;
using Seltalio.Common.Extensions;
using Seltalio.Controllers;
using UnityEngine;
using Seltalio.data;
using ZoneSystem.Framework;

[Serializable]
public class Rift : TribalEntity
{
    [System.NonSerialized]
    public RiftController controller;

    [System.NonSerialized]
    public GameObject riftGameObject;

    /* Configuration */
    public int demonAmount = 3;
    public bool shouldSpawnShardKeepers = false;
	public EnemyData.EnemyType enemyType = EnemyData.EnemyType.Any;
	
    public int levelIncrease = 2;
    /// <summary>
    /// Starts false and is set true only in the controller's completion handler.
    /// </summary>
    public bool finished { get; private set; }

	/* events */
	[field: NonSerialized]
	public event Action onCompletedRift;

    public Rift()
    {
        this.finished = false;
    }

    public void Setup()
    {
		controller = riftGameObject.GetComponent<RiftController>();
		// Each Setup call adds another handler, so it runs once per CreateVisual.
		controller.onCompletedRift += () =>
		{
			this.finished = true;

			onRemoveMapPoi.SafeInvoke();
			onCompletedRift.SafeInvoke();
			
			QuestManager.FireQuestEvent(new RiftQuestEventArgs(this, RiftQuestEventArgs.RiftQuestEventAction.Close));
		};
		controller.SetRift(this);
    }

    /* overrides from TribalEntity */
    public override void SetCorruption(bool enabled)
    {
        base.SetCorruption(enabled);

        // Without a visual there is no controller to update; the base call has already recorded
        // the state.
        if (!hasVisual)
            return;

        if (isCorrupted)
        {
            controller.EnableCorruption();
        }
        else
        {
            controller.DisableCorruption();
        }
    }

    public override string ToString()
    {
        return "Rift with {0} demons ({1} level increase)".Populate(this.demonAmount, this.levelIncrease);
    }
    
    /* implementation of abstract members of base class */
    public override void CreateVisual()
    {
        if (hasVisual) return;

        hasVisual = true;

	    riftGameObject = RiftFactory.CreateRiftGameobject(this);
		
		// controller is already set here by RiftFactory.CreateRiftGameobject, so corruption can be
		// applied before Setup runs.
		if (isCorrupted)
        {
            controller.EnableCorruption();
        }
        else
        {
            controller.DisableCorruption();
        }

        Setup();
    }

    public override void DestroyVisual()
    {
        if (!hasVisual) return;

        hasVisual = false;

	    riftGameObject.SetActive(false);
        riftGameObject.Destroy();
    }
}
