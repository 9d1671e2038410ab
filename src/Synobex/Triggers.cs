/*
 * Trigger settings: the condition that fires a trigger, and whether it fires once, toggles, or
 * fires on every entry.
 */
namespace Synobex
{
    public enum TriggerCondition
    {
        None,
        VelocityYLessThan,
        SpecificObject,
        Player,
        VelocityYMoreThan,
    }
    
    public enum TriggerType
    {
        Once, 
        Toggle,
        OnEveryEnter
    }
}
