/*
 * Groups the mail screen's panel objects so scripts can show, hide or compare them.
 */
using System;
using UnityEngine;

[Serializable]
public class MailView
{
    public GameObject inbox;
    public GameObject conversation;
    public GameObject compose;
    public GameObject reports;
    public GameObject reportDetails;
}
