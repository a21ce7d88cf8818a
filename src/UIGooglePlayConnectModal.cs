/*
 * Serializable inspector groups for the Google Play connect modal: its four view roots, and its
 * terms toggle with label.
 */
using UnityEngine;
using System;

[Serializable]
public class UIGooglePlayConnectModalView
{
	public GameObject introView;
	public GameObject newGameView;
	public GameObject switchAccountView;
	public GameObject loseAccountView;
}

[Serializable]
public class GPIntroView
{
	public UIToggle termsTogle;
	public UILabel termsTogleLabel;
}
