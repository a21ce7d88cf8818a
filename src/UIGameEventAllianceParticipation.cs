/*
 * A game event block that adds nothing to the base layout behaviour.
 */
using UnityEngine;

public class UIGameEventAllianceParticipation : UIGameEventBlock 
{
}
