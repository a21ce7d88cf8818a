/*
 * Shows the player's power as a formatted number. It refreshes when enabled if a user exists, and
 * again whenever the power update or user init events fire. OnDisable removes both handlers so a
 * disabled display is not updated.
 */
using System;
using UnityEngine;

public class UIPowerDisplay : MonoBehaviour {
    public UILabel powerAmountLabel;

    public void OnDisable() {
        Response.UpdatePower -= new Action(this.OnPowerAmountUpdate);
        GameManager.InitUser -= new Action<User>(this.OnInitUser);
    }

    public void OnEnable() {
        if (Game.Instance.User != null) {
            this.OnPowerAmountUpdate();
        }
        Response.UpdatePower += new Action(this.OnPowerAmountUpdate);
        GameManager.InitUser += new Action<User>(this.OnInitUser);
    }

    private void OnInitUser(User user) {
        this.powerAmountLabel.text = Utils.FormatNumber((long)user.Power).ToString();
    }

    private void OnPowerAmountUpdate() {
        this.powerAmountLabel.text = Utils.FormatNumber((long)Game.Instance.User.Power).ToString();
    }
}
