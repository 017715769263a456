using UnityEngine;

/// <summary>
/// The first scene ("Start"): readies what every later scene uses, once, then loads the title.
/// Start runs after the scene's Awakes, so game_config has loaded the settings by then.
/// </summary>
public class StartController : MonoBehaviour
{
    private void Start()
    {
        // The game save comes first: every later getter and setter reads it.
        GamePrefs.LoadGameSave();
        // The request watchdog (Reconnecter) looks up each request's reply in this table.
        OpcodeData.Init();
        ServerMessageHandler.Initialize();
        Consoler.Initialize();
        SdkManager.Initialize();
        DeviceManager.Initialize();
        FpsCounter.Initialize();

        SceneLoader.Load(SceneType.title);
    }
}
