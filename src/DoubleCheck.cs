/// <summary>
/// The fallback room check that InnerDoorOpenOutside starts when the door opens onto a next room.
/// </summary>
public class DoubleCheck : OutterDoubleCheck
{
    public void StartCountDown()
    {
        SwitchOffRoom();
    }
}
