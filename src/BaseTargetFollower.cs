using UnityEngine;


public abstract class BaseTargetFollower : MonoBehaviour
{
	// A custom target follower should derive from this, implementing the
	// FollowTarget function.  The logic here abstracts out the target finding
	// and position / rotation reading logic.  The follow speed can also be
	// fixed instead of being separate for position and rotation.

	// The target object to follow
	public Transform target;

	public enum UpdateType // The available methods of updating are:
	{
		Auto,
		FixedUpdate, // Update in FixedUpdate (for tracking rigidbodies).
		LateUpdate // Update in LateUpdate. (for tracking objects that are moved in Update)
	}

	/// <summary>
	/// Defaults to Auto, which picks FixedUpdate or LateUpdate each frame from the target's
	/// Rigidbody.
	/// </summary>
	[SerializeField] private UpdateType updateType; // stores the selected update type

	public Transform Target {
		get {
			return target;
		}
	}

	protected abstract void FollowTarget(float deltaTime); // must be implemented by derived classes


	protected virtual void Start()
	{
	}


	/// <summary>
	/// In Auto with no target, neither update calls FollowTarget. The explicit modes call it even
	/// when target is null, so FollowTarget must cope with null.
	/// </summary>
	private void FixedUpdate()
	{
		// we update from here if updatetype is set to Fixed, or in auto mode,
		// if the target has a rigidbody, and isn't kinematic.
		if (updateType == UpdateType.FixedUpdate || (updateType == UpdateType.Auto && target != null && target.GetComponent<Rigidbody>() != null && !target.GetComponent<Rigidbody>().isKinematic))
		{
			// Inside FixedUpdate, Time.deltaTime returns the fixed physics step.
			FollowTarget(Time.deltaTime);
		}
	}


	private void LateUpdate()
	{
		// we update from here if updatetype is set to Late, or in auto mode,
		// if the target does not have a rigidbody, or - does have a rigidbody but is set to kinematic.
		if (updateType == UpdateType.LateUpdate || (updateType == UpdateType.Auto && target != null && (target.GetComponent<Rigidbody>() == null || target.GetComponent<Rigidbody>().isKinematic)))
		{
			FollowTarget(Time.deltaTime);
		}
	}


    /// <summary>
    /// Only swaps the reference; the next frame picks the update path from the new target's
    /// Rigidbody.
    /// </summary>
    public virtual void SetTarget(Transform newTransform)
    {
        target = newTransform;
    }

}
