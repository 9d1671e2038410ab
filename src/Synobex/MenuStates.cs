namespace Synobex
{
    /// <summary>
    /// Base of the menu states. The navigation and the time a state was entered belong to the
    /// owner, which reads them; the samplers are the owner's too.
    /// </summary>
    abstract class MenuStates : AIState<MenuStatesType>
    {
        protected readonly MenuManager _owner;

        internal MenuStates(MenuManager owner, MenuStatesType stateType) : base(stateType)
        {
            _owner = owner;
        }

        protected override void OnEnter() { }

        protected CurrentNavigation currentNavigation
        {
            get { return _owner.currentNavigation; }
            set { _owner.currentNavigation = value; }
        }

        protected float timeEnteredNewState
        {
            get { return _owner.timeEnteredNewState; }
            set { _owner.timeEnteredNewState = value; }
        }

        protected InputSampler_Menu sampler_Menu
        {
            get { return _owner.sampler_Menu; }
        }

        protected InputSampler_Cancel sampler_Cancel
        {
            get { return _owner.sampler_Cancel; }
        }
    }
}
