/// <summary>
/// Base state for an owner of type entity_type, with empty virtual Enter, Execute(dt) and Exit
/// hooks and public timing counters.
/// </summary>
public class State<entity_type>
{
    public entity_type m_pOwner;

    public int m_nTick;

    public float m_nTime;
    public float m_nTimeMax;
    public float m_nTimeCount;

    public int m_nFrame;


    public State()
    {

    }
    public virtual void Enter()
    {

    }

    public virtual void Execute(float dt)
    {

    }

    public virtual void Exit()
    {

    }
}
