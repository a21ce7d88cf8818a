/*
 * Empty component: attaching it adds no fields or behaviour.
 */
using I2.Loc;
using UnityEngine;

public class UIChatInput : MonoBehaviour
{

}
