/*
 * Declares a persistent singleton type that adds no members.
 */
using UnityEngine;

public class GarageContainer : CustomUnitySingletonPersistent<GarageContainer> {}
