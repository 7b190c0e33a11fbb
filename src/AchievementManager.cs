/*
 * Declares a component that derives from CustomUnitySingletonPersistent and has no members of its
 * own.
 */
using UnityEngine;

public class AchievementManager : CustomUnitySingletonPersistent<AchievementManager> {

    
}
