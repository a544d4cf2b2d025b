/*
 * Holds an event handler without keeping its target object alive. It stores the handler's method
 * and only a weak reference to the target, and Handler builds a fresh delegate each time it is
 * read.
 */
namespace KLP
{
    using System;

    public class PtpEventHandler<TEventArgs> where TEventArgs : EventArgs
    {
        /// <summary>
        /// False for a static handler, which lets Handler tell a target that was collected apart
        /// from one that never existed.
        /// </summary>
        private bool hasTarget;
        private WeakReference weakTarget;
        private System.Reflection.MethodInfo method;
        public PtpEventHandler(EventHandler<TEventArgs> realEventHandler)
        {
            this.method = realEventHandler.Method;
            if (realEventHandler.Target != null)
            {
                this.hasTarget = true;
                this.weakTarget = new WeakReference(realEventHandler.Target);
            }
            else
            {
                this.hasTarget = false;
            }
        }

        public EventHandler<TEventArgs> Handler
        {
            get
            {
                if (this.hasTarget)
                {
                    object target = this.weakTarget.Target;
                    if (target != null)
                    {
                        // The stored method is bound to the live target.
                        return ((EventHandler<TEventArgs>) Delegate.CreateDelegate(typeof(EventHandler<TEventArgs>), target, this.method));
                    }
                    // The target was collected, so callers get null and must check for it before
                    // invoking.
                    return null;
                }
                return ((EventHandler<TEventArgs>) Delegate.CreateDelegate(typeof(EventHandler<TEventArgs>), this.method));
            }
        }
    }
}
