/*
 * Declares a button type that adds nothing to BaseUIButtonScript.
 */
using UnityEngine;

public class RepairBtn : BaseUIButtonScript
{
}
