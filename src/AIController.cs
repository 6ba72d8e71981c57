/// <summary>
/// An AI character's listener: the job PickItem hands over is done at once by Execute.
/// </summary>
public class AIController : PlayerController, IAIJobExecute
{
    public void Execute()
    {
        PickUpItem();
    }
}
