using System;

[Serializable]
public class Car
{
	public int id;
	public string carName;
	public int carPrice;

	// Stats are on a 0-20 scale.
	public int brakes;
	public int topSpeed;
	public int handling;
	public int nitro;

	// Race progress, 0-based.
	public int currentLap;
}
