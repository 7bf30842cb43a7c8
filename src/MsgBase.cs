/// <summary>
/// Message base tagged with a type; Msg_Animation_stop_result carries the animation-stop type and
/// exposes one shared instance for reuse.
/// </summary>
public abstract class MsgBase
{
	private eMSG_TYPE m_eMsgType;
	
	public MsgBase( eMSG_TYPE _msgType )
	{
		m_eMsgType = _msgType;
	}

	public eMSG_TYPE msgType
	{
		get { return m_eMsgType; }
	}
}

public class Msg_Animation_stop_result : MsgBase
{
	public Msg_Animation_stop_result( ) : base( eMSG_TYPE.ANIMATE_STOP_RESULT )
	{
		
	}

	public static Msg_Animation_stop_result instance = new Msg_Animation_stop_result();
}
