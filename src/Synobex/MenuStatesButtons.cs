namespace Synobex
{
    /// <summary>
    /// A menu row of buttons. Up/Down, or Left/Right when canMoveLeftRight, move the selection,
    /// wrapping at the ends; Select flashes the selected button and starts its action on the
    /// owner. A disabled button does nothing.
    /// </summary>
    abstract class MenuStatesButtons : MenuStates
    {
        protected MyButton[] buttons;
        protected int currentIndex;
        protected bool canMoveLeftRight;

        internal MenuStatesButtons(MenuManager owner, MenuStatesType stateType) : base(owner, stateType) { }

        /// <summary>
        /// Shows buttons[currentIndex] selected, without the select sound.
        /// </summary>
        protected override void OnEnter()
        {
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].SetSelected(i == currentIndex, false);
            }
        }

        internal override void Update()
        {
            InputSampler next = canMoveLeftRight ? (InputSampler)_owner.sampler_Right : _owner.sampler_Down;
            InputSampler previous = canMoveLeftRight ? (InputSampler)_owner.sampler_Left : _owner.sampler_Up;
            if (next.HasInputBeenPressed())
            {
                MoveSelection(1);
            }
            else if (previous.HasInputBeenPressed())
            {
                MoveSelection(-1);
            }
            else if (_owner.sampler_Select.HasInputBeenPressed())
            {
                Select(buttons[currentIndex]);
            }
        }

        void MoveSelection(int step)
        {
            buttons[currentIndex].SetSelected(false);
            currentIndex = (currentIndex + step + buttons.Length) % buttons.Length;
            buttons[currentIndex].SetSelected(true);
        }

        protected virtual void Select(MyButton button)
        {
            if (button.IsDisabled)
            {
                return;
            }
            button.FlashButton();
            _owner.StartDelayedAction(button.buttonAction);
        }
    }
}
