using UnityEngine;

/// <summary>
/// Passengers of a station.
/// </summary>
public class Passengers {

	/// <summary>
	/// The boarding passengers.
	/// </summary>
	public int boardingPassengers { get; set; }

	/// <summary>
	/// The leaving passengers.
	/// </summary>
	public int leavingPassengers { get; set; }
}
