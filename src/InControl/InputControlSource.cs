/*
 * Reads one control's analog value and its on/off state from a given input device.
 */
namespace InControl
{
    public interface InputControlSource
    {
        float GetValue( InputDevice inputDevice );
        bool GetState( InputDevice inputDevice );
    }
}
