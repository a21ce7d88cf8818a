/*
 * Loading screen. It waits for BundleManager to exist and be ready, loads the city_background
 * bundle and then starts loading the Main scene asynchronously. Each frame it shows the load
 * progress as a fill amount and a localized percentage. Awake also warms up shaders, mirrors the
 * main camera for right-to-left languages and keeps the screen from sleeping.
 * StartAfterApprovalScreen starts the same scene load directly.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class LoadMainSceneAsync : MonoBehaviour
{
    /// <summary>
    /// Stays null until a scene load starts, and UpdateProgressBar changes nothing while it is
    /// null.
    /// </summary>
    private AsyncOperation async = null;

    public LanraVexEnvironment gameSettings;
    public UIWidget progressBarmask;
    public  UILabel progressBarText;
    public UISprite progressSprite;

    private const float maxProgressBarWidth = 450f;

    IEnumerator LoadALevel(string levelName) {
        async = SceneManager.LoadSceneAsync(levelName);
        yield return async;
    }

    public void Awake() {
        //start loading atlases
        StartCoroutine(LoadAtlases());

        Shader.WarmupAllShaders();
        if (I2.Loc.LocalizationManager.IsRight2Left) {
            var m = Camera.main.projectionMatrix;
            // Scaling the projection's X by -1 mirrors horizontally everything the main camera
            // draws.
            m *= Matrix4x4.Scale(new Vector3(-1f, 1f, 1f));
            Camera.main.projectionMatrix = m;
        }

        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    public void Start() {
        if (IAPSettings.Instance.DeployStore.IsKoreea()){
            return;
        }
    }

    public void StartAfterApprovalScreen() {
        StartCoroutine(LoadALevel("Main"));
    }

    public void UpdateProgressBar() {
        if (async != null) {
            progressSprite.fillAmount = async.progress;
            // A progress of 0.5 shows the localized text in upper case followed by 50%;
            // Convert.ToInt32 rounds rather than truncates.
            progressBarText.text = I2.Loc.ScriptLocalization.LoadingGame.ToUpper() + " " + System.Convert.ToInt32(async.progress * 100) + "%";
        }
    }

    public void Update() {
        UpdateProgressBar();

        // On Android the Back button arrives as Escape, and here it quits the app.
        if (Application.platform == RuntimePlatform.Android) {
            if (Input.GetKeyDown(KeyCode.Escape)) {
                Application.Quit();
            }
        }
    }

    private IEnumerator LoadAtlases() {
        // wait for Bundle Manager to be created
        while (BundleManager.Instance == null) {
            yield return null;
        }

        // Wait for the required manifest object to load before calling LoadAsset.
        while (!BundleManager.Instance.isReady) {
            yield return null;
        }

        // The Main load is requested only after IsBundleLoaded reports this bundle, so the bundle
        // always comes first and the scene second.
        BundleManager.Instance.LoadBundle("city_background");

        // Wait for the required bundle to load.
        while (!BundleManager.Instance.IsBundleLoaded("city_background")) {
            yield return null;
        }

        if (!IAPSettings.Instance.DeployStore.IsKoreea()) {
            StartCoroutine(LoadALevel("Main"));
        }
    }

}
