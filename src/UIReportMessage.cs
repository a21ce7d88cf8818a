/*
 * Inbox message row that adds a label for a battle's outcome.
 */
using UnityEngine;

public class UIReportMessage : UIInboxMessage
{
	public UILabel attackStatus;
}
