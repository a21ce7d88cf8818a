/*
 * Drives the options screen. Awake maps each available language to a display name. OnEnable copies
 * the current music, sound and language settings into the widgets. Start attaches the toggle
 * handlers, which write changes back to SoundManager or GameManager.
 */
using I2.Loc;
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIOptions : MonoBehaviour {
    public SoundOptions soundOptions;
    public LanguageOptions languageOptions;
    public MiscOptions miscOptions;
    public string[] languageNames = new string[] { "English", "Español", "Português", "Ру́сский́", "Türkçe", "Italiano", "Français", "Deutsch", "اللغة العربية الفصحى" };
    public Dictionary<string, string> languageNameList = new Dictionary<string, string>();
    public GameObject RestorePurchases;
    public UIButton RestorePurchasesButton;

    private void Awake() {
        // The n-th non-empty language is paired with languageNames[n]. The array must therefore
        // list names in the same order as the localization languages and have at least as many
        // entries, and Add throws on a repeated language.
        foreach (string str in LocalizationManager.GetAllLanguages(true).FindAll(x => x != string.Empty)) {
            this.languageNameList.Add(str, this.languageNames[this.languageNameList.Count]);
        }
    }

    private void OnEnable() {
        this.soundOptions.musicToggle.toggle.value = SoundManager.Instance.IsGameMusicOn;
        this.soundOptions.musicToggle.CheckState();
        this.soundOptions.soundFxToggle.toggle.value = SoundManager.Instance.IsGameSFXOn;
        this.soundOptions.soundFxToggle.CheckState();
        // The current language name is itself used as a localization term, so the label shows it
        // in the active language.
        this.languageOptions.currentLanguage.text = ScriptLocalization.Get(LocalizationManager.CurrentLanguage);
    }

    private void Start() {
        // EventDelegate.Set replaces any handlers already on onChange, so each toggle drives
        // exactly one method.
        EventDelegate.Set(this.soundOptions.musicToggle.toggle.onChange, new EventDelegate.Callback(this.ToogleMusic));
        EventDelegate.Set(this.soundOptions.soundFxToggle.toggle.onChange, new EventDelegate.Callback(this.ToggleSoundFx));
        EventDelegate.Set(this.miscOptions.snowFXToggle.toggle.onChange, new EventDelegate.Callback(this.ToggleSnowFX));
        NGUITools.SetActive(this.RestorePurchases, false);
    }

    public void ToggleSnowFX() {
        // UIToggle.current is the toggle NGUI is notifying, so these handlers only work when
        // called from onChange. Turning a setting on writes only when the flag is off, while
        // turning it off always writes.
        if (UIToggle.current.value) {
            if (!GameManager.IsSnowFXOn) {
                GameManager.IsSnowFXOn = true;
            }
        }
        else {
            GameManager.IsSnowFXOn = false;
        }
    }

    public void ToggleSoundFx() {
        if (UIToggle.current.value) {
            if (!SoundManager.Instance.IsGameSFXOn) {
                SoundManager.Instance.IsGameSFXOn = true;
            }
        }
        else {
            SoundManager.Instance.IsGameSFXOn = false;
        }
    }

    public void ToogleMusic() {
        if (UIToggle.current.value) {
            if (!SoundManager.Instance.IsGameMusicOn) {
                SoundManager.Instance.IsGameMusicOn = true;
            }
        }
        else {
            SoundManager.Instance.IsGameMusicOn = false;
        }
    }
}

[Serializable]
public class SoundOptions {
    public UIToggleButtons musicToggle;
    public UIToggleButtons soundFxToggle;
}

[Serializable]
public class LanguageOptions {
    public UILabel currentLanguage;
}

[Serializable]
public class MiscOptions {
    public UIToggleButtons snowFXToggle;
}
