/// <summary>
/// The English lesson's reading speeds: the pet walks, rides the scooter or drives the car.
/// </summary>
public enum ReadSpeed
{
    slow,
    middle,
    fast
}
