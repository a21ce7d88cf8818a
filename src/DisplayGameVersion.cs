/*
 * Shows the loader's game settings version as name+code in a label, once, at Start.
 */
using UnityEngine;

public class DisplayGameVersion : MonoBehaviour
{
    public LoadMainSceneAsync loadMainSceneAsync;
    public UILabel versionLabel;

    void Start(){
        versionLabel.text = this.loadMainSceneAsync.gameSettings.LanravexVersionName + "+" + this.loadMainSceneAsync.gameSettings.LanravexVersionCode ;
    }
}
