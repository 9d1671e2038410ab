/*
 * Ways the player can be hurt or killed, such as pins, explosions, lava, lasers and electricity.
 * Pin is zero, so it is the default value.
 */
namespace Synobex
{
    public enum HurtType
    {
        Pin,
        Explode,
        Ragdoll,

        Crunch,
        Electricity,
        MudFlats,
        Disassemble,
        FreeFall,
        Glued,
        MovingLinePin,
        FreeFall_Forever,
        Lava ,
        Dematerialize,
        BombSelfDestruct,
        BlueElectricity,
        Laser,
        Lighthouse
    }
}
