/*
 * Subclass of BaseUIButtonScript that adds no members of its own.
 */
using UnityEngine;

public class FailPanelInterstitial : BaseUIButtonScript 
{

}
