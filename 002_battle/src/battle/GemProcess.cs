/*
 * Base for the board's frame-driven processes. Start clears the completed flag and runs OnStart,
 * and FrameProcess calls OnFrame only until End sets the flag. End runs OnEnd after marking
 * completion, so OnEnd already sees IsCompleted as true. End does not check the flag itself, so
 * each call runs OnEnd again.
 */
namespace battle
{
    /// <summary>
    /// 宝石过程基类
    /// </summary>
    public abstract class GemProcess
    {
        protected Battle mBattle;
        protected bool mIsCompleted;

        public bool IsCompleted
        {
            get { return mIsCompleted; }
        }

        protected abstract void OnStart();
        protected abstract void OnEnd();
        protected abstract void OnFrame();

        public GemProcess(Battle battle)
        {
            mBattle = battle;
        }

        public void Start()
        {
            mIsCompleted = false;
            OnStart();
        }

        public void End()
        {
            mIsCompleted = true;
            OnEnd();
        }

        public void FrameProcess()
        {
            if (mIsCompleted)
            {
                return;
            }

            OnFrame();
        }
    }
}
