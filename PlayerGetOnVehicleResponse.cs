/*
 * Makes a player board a vehicle. For LONG_SWORD_CANNON, the sender becomes the sub rider of the
 * main rider's long sword, a virtual cannon is generated on the sword and boarded, and sync type 1
 * also snaps the sub rider into the cannon. Every other type spawns a vehicle for a remote player,
 * seats them and sets their vehicle state to carrier or cannon.
 */
using System;
using UnityEngine;

public class PlayerGetOnVehicleResponse : Response
{

    protected int playerId;
    protected byte vehicleType;
    protected byte longswordSyncType;
    protected int mainRiderId;

    public override void ReadData( byte[] data )
    {
        BytesBuffer buffer = new BytesBuffer( data );
        playerId = buffer.ReadInt();
        vehicleType = buffer.ReadByte();

        // The sync type and main rider id are read only for LONG_SWORD_CANNON.
        if( vehicleType == (byte)EVehicleType.LONG_SWORD_CANNON )
        {
            longswordSyncType = buffer.ReadByte();
            mainRiderId = buffer.ReadInt();
        }
    }

    public override void ProcessLogic()
    {
        GameWorld world = GameApp.GetInstance().GetGameWorld();
        if( world == null )
        {
            return;
        }
        if(world.State != GameState.Playing &&GameApp.GetInstance().GetGameMode().IsVSMode()){
             return;
        }

        if( vehicleType == (byte)EVehicleType.LONG_SWORD_CANNON )
        {
            // Either rider may be local or remote, and a missing one drops the message.
            Player mainRider = world.GetPlayerByUserID( mainRiderId );
            if( mainRider == null )
            {
                return;
            }

            Player viceRider = world.GetPlayerByUserID( playerId );
            if( viceRider == null )
            {
                return;
            }

            // The cannon is attached only while the main rider is on a LONG_SWORD; otherwise
            // nothing happens.
            if( mainRider.mVehicle != null && mainRider.mVehicle.VehicleType == EVehicleType.LONG_SWORD )
            {
                VehicleLongSword longsword = (VehicleLongSword)mainRider.mVehicle;
                longsword.SetSubRider( viceRider );

                EVehicleType type = (EVehicleType)vehicleType;
                VehicleLongSwordCannon cannon = world.GenerateVirtualVehicle( type, longsword.GetObject() ) as VehicleLongSwordCannon;
                cannon.SetMainRider( mainRider, viceRider );
                cannon.GetOn();

                if( longswordSyncType == 1 ) //服务器指令拿上，要强制客户端行为
                {
                    // Position, facing, player state and vehicle state are forced, and boarding
                    // finishes at once. With any other sync type, only GetOn is called.
                    viceRider.SetPosition( cannon.GetPosition() );
                    viceRider.GetTransform().LookAt( cannon.GetPosition() + cannon.GetForward() );
                    viceRider.SetState( Player.VEHICLE_IDLE_STATE );
                    viceRider.mVehicleState = EPlayerVehicleState.CANNON;

                    cannon.FinishGetOn();
                }
            }
        }
        else
        {
            RemotePlayer remotePlayer = world.GetRemotePlayerByUserID( playerId );
            if( remotePlayer == null )
            {
                return;
            }
            if( !remotePlayer.IsInVehicleState() )//判断以防席位的上下车同步
            {
                EVehicleType type = (EVehicleType)vehicleType;
                // A new vehicle is spawned for each message. The rider is set before GetOn, and
                // FinishGetOn runs last, after the rider's pose and state are set.
                Vehicle vehicle = world.SpawnVehicle( type );
                vehicle.SetRemoteRider( remotePlayer );
                vehicle.GetOn();

                remotePlayer.SetPosition( vehicle.GetPosition() );
                remotePlayer.GetTransform().LookAt( vehicle.GetPosition() + vehicle.GetForward() );
                remotePlayer.SetState( Player.VEHICLE_IDLE_STATE );

                // The types fall into a carrier group and a cannon group. Any other type logs an
                // error, but boarding is still finished.
                if( type == EVehicleType.ATV_LASER || type == EVehicleType.ATV_MINI || type == EVehicleType.LONG_SWORD )
                {
                    remotePlayer.mVehicleState = EPlayerVehicleState.CARRIER;
                }

                else if( type == EVehicleType.RPG_TURRET || type == EVehicleType.ATV_BIG || type == EVehicleType.LONG_SWORD_CANNON )
                {
                    remotePlayer.mVehicleState = EPlayerVehicleState.CANNON;
                }
                else
                {
                    Debug.LogError( "Type is wrong: " + type );
                }

                vehicle.FinishGetOn();
            }
            
        }
    }
}
