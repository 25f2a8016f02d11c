/*
 * Parses the seat-change reply into a single success byte held in a public field.
 */
using UnityEngine;

internal class ChangeSeatResponse : Response 
{
	public byte success;
	
	public ChangeSeatResponse() : base()
	{
		
	}
	
	//Body( byte ) 															- success
	public override void ReadData( byte[] data )
    {
        BytesBuffer responseBuffer = new BytesBuffer( data );
		success = responseBuffer.ReadByte();	
    }

    public override void ProcessLogic()
	{
    }
	
	public override void ProcessRobotLogic( UIRobot robot )
	{
	}
}
