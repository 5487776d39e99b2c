/*
 * Runs four game scripts outside the engine by creating game objects and calling their Start and
 * Update by name through SendMessage, as the engine would each frame. Frame timing comes from
 * writing the static Time fields before each Update, and those values stay set for the tests that
 * follow. The other tests check what the scripts attach to a root, copy into a spawn point or
 * toggle on a popup.
 */
using System.IO;
using System.Linq;
using Seltalio.UI;
using UnityEngine;
using Xunit;

public class EngineScriptTests
{
    [Fact]
    public void FPSCounter_averages_per_frame_fps_over_the_window_and_logs_the_samples()
    {
        var counter = new GameObject("FPS").AddComponent<FPSCounter>();
        counter.gameObject.SendMessage("Start");
        Time.timeScale = 1;
        for (var frame = 0; frame < 26; frame++)
        {
            Time.unscaledDeltaTime = frame % 2 == 0 ? 0.01f : 0.03f;
            counter.gameObject.SendMessage("Update");
        }
        // The expected 66.667 is the mean of per-frame rates 100 (1/0.01) and 33.33 (1/0.03), not
        // the 50 that 26 frames over 0.52 s would give.
        Assert.Equal(66.667, counter.currentFps, 2);

        // While paused the window still ends, on real time.
        Time.timeScale = 0;
        Time.unscaledDeltaTime = 0.02f;
        for (var frame = 0; frame < 26; frame++)
        {
            counter.gameObject.SendMessage("Update");
        }
        Time.timeScale = 1;
        // With timeScale 0 the rate still comes from unscaled time, so 1/0.02 gives 50.
        Assert.Equal(50, counter.currentFps, 2);

        counter.AddSampledFramerate();
        counter.AddSampledFramerate();
        // SaveScoreToFile writes under this relative folder, which must exist; its last line
        // reports the two sampled frames.
        Directory.CreateDirectory("Assets/Resources");
        counter.SaveScoreToFile();
        Assert.Contains("Average of " + counter.currentFps + " fps over 2 frames", File.ReadLines("Assets/Resources/FramerateLog.txt").Last());
    }

    [Fact]
    public void CombineMeshData_puts_one_filter_and_renderer_on_the_root_from_the_first_renderer()
    {
        var root = new GameObject("Combined").transform;
        var source = new GameObject("A");
        var renderer = source.AddComponent<MeshRenderer>();
        renderer.sharedMaterials = new[] { new Material() };
        renderer.lightmapIndex = 3;

        var data = new CombineMeshData(source.AddComponent<MeshFilter>(), renderer, root);
        var other = new GameObject("B");
        data.AddComponents(other.AddComponent<MeshFilter>(), other.AddComponent<MeshRenderer>());

        Assert.Same(data.combinedMeshFilter, root.GetComponent<MeshFilter>());
        // Same, not Equal: the root's materials must be the first renderer's sharedMaterials array
        // itself.
        Assert.Same(renderer.sharedMaterials, root.GetComponent<MeshRenderer>().materials);
        Assert.Equal(3, data.combinedMeshRenderer.lightmapIndex);
        Assert.Equal(2, data.meshFilters.Count);
        Assert.Equal(2, data.meshRenderers.Count);
    }

    [Fact]
    public void RiftSpawnPointHelper_copies_its_local_transform_into_its_spawn_point()
    {
        var helper = new GameObject("Helper").AddComponent<RiftSpawnPointHelper>();
        // This Update runs before any spawn point is set, so the test also needs Update to
        // tolerate that rather than throw.
        helper.gameObject.SendMessage("Update");
        helper.riftSpawnPoint = new RiftSpawnPoint();
        helper.transform.localPosition = new Vector3(1, 2, 3);
        helper.transform.localRotation = new Quaternion { y = 1 };
        helper.transform.localScale = new Vector3(2, 2, 2);

        helper.gameObject.SendMessage("Update");

        // Vector3 and Quaternion define no Equals of their own, so these compare field by field.
        Assert.Equal(new Vector3(1, 2, 3), helper.riftSpawnPoint.spawnPosition);
        Assert.Equal(new Quaternion { y = 1 }, helper.riftSpawnPoint.spawnRotation);
        Assert.Equal(new Vector3(2, 2, 2), helper.riftSpawnPoint.spawnScale);
    }

    [Fact]
    public void WarchestInfoPopup_opens_with_one_background_whose_close_button_closes_it()
    {
        var popup = new GameObject("Popup").AddComponent<WarchestInfoPopup>();
        popup.gameObject.SetActive(false);

        // The popup starts inactive, so activeSelf afterwards shows that Open activated it, and
        // the second Open must not add another background child.
        popup.Open();
        popup.Open();

        Assert.True(popup.gameObject.activeSelf);
        Assert.Equal(1, popup.transform.childCount);
        popup.transform.GetChild(0).GetComponent<LeatherBackgroundModule>().OnCloseButtonClicked();
        Assert.False(popup.gameObject.activeSelf);
    }
}
