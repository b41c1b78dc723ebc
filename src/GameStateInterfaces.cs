namespace Rapunzel_Demo
{
    /// <summary>
    /// A screen the state manager can push, pop or change to; Value is the state itself.
    /// </summary>
    public interface IGameState
    {
        BaseGameState Value { get; }
    }

    public interface ITitleIntroState : IGameState { }
    public interface IStartMenuState : IGameState { }
    public interface IOptionsMenuState : IGameState { }
    public interface ICharSelState : IGameState { }
    public interface IControlsState : IGameState { }
    public interface ICreditsState : IGameState { }
    public interface IPausedState : IGameState { }
    public interface IPlayingState : IGameState { }

    public interface IGameStateManager
    {
        event System.EventHandler OnStateChange;
        BaseGameState State { get; }
        void PushState(BaseGameState newState);
        void PopState();
        void ChangeState(BaseGameState newState);
    }
}
