/// <summary>
/// One pending StateMachine.Invoke: the callback fires with mParam once mTimeLeft runs out.
/// </summary>
public class InvokeParam
{
    public InvokeCallBack mCallBack;
    public float mTimeLeft;
    public string mParam;
}
