/*
 * Command adapts delegates to WPF's ICommand: Execute runs the wrapped Action<object> if one is
 * set, and CanExecute asks the CanExecuteContent handlers. Both events store their handlers
 * through compare-and-swap loops, so subscribing from several threads at once loses none. Implicit
 * conversions turn plain actions and event handlers into commands, and a command back into its
 * action.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace ArithCollect{
    public class Command : ICommand{
        private Func<object, bool> canExecuteContent;
        /// <summary>
        /// With several handlers attached, CanExecute gets the return value of the last handler
        /// invoked in the combined list.
        /// </summary>
        public event Func<object,bool> CanExecuteContent{
            add{
                Func<object, bool> originLink;
                Func<object, bool> tryLink;
                originLink = canExecuteContent;
                do
                {
                    tryLink = originLink;
                    Func<object, bool> passLink;
                    passLink = (Func<object, bool>)Delegate.Combine(tryLink, value);
                    // Swap in the combined list only if canExecuteContent still holds the list it
                    // was built from. If another thread changed canExecuteContent in the meantime,
                    // retry with the value it now holds so that neither subscription is lost.
                    originLink = System.Threading.Interlocked.CompareExchange<Func<object, bool>>(ref canExecuteContent, passLink, tryLink);
                } while (originLink!=tryLink);
            }
            // Mirrors add, using Delegate.Remove: removing a handler that was never added leaves
            // the list unchanged, and removing the last one leaves the field null.
            remove{
                Func<object, bool> originLink;
                Func<object, bool> tryLink;
                originLink = canExecuteContent;
                do
                {
                    tryLink = originLink;
                    Func<object, bool> passLink;
                    passLink = (Func<object, bool>)Delegate.Remove(tryLink, value);
                    originLink = System.Threading.Interlocked.CompareExchange<Func<object, bool>>(ref canExecuteContent, passLink, tryLink);
                } while (originLink!=tryLink);
            }
        }
        public bool CanExecute(object parameter){
            // With no handler attached, the command counts as always executable.
            return (canExecuteContent == null) ? true : canExecuteContent(parameter);


        }
        private EventHandler canExecuteChanged;
        /// <summary>
        /// Stores handlers with the same retry loop as CanExecuteContent.
        /// </summary>
        public event EventHandler CanExecuteChanged{
            add{
                EventHandler sourceLink;
                EventHandler tryLink;
                sourceLink = canExecuteChanged;
                do
                {
                    tryLink = sourceLink;
                    EventHandler passLink;
                    passLink = (EventHandler)Delegate.Combine(tryLink, value);
                    sourceLink = System.Threading.Interlocked.CompareExchange<EventHandler>(ref canExecuteChanged, passLink, tryLink);
                } while (sourceLink != tryLink);
            }
            remove{
                EventHandler sourceLink;
                EventHandler tryLink;
                sourceLink = canExecuteChanged;
                do
                {
                    tryLink = sourceLink;
                    EventHandler passLink;
                    passLink = (EventHandler)Delegate.Remove(tryLink, value);
                    sourceLink = System.Threading.Interlocked.CompareExchange<EventHandler>(ref canExecuteChanged, passLink, tryLink);
                } while (sourceLink != tryLink);
            }
        }
        private Action<Object> executeAct;
        /// <summary>
        /// A null action, from the constructor or after RemoveActLink, makes this a no-op rather
        /// than an error.
        /// </summary>
        public void Execute(object parameter){
            if (executeAct!=null)
            {
                executeAct(parameter);
            }
        }
        public Command(Action<Object> ec){
            this.executeAct = ec;
        }
        /// <summary>
        /// After this, Execute does nothing and converting the command to Action&lt;object&gt;
        /// yields null.
        /// </summary>
        public void RemoveActLink(){
            executeAct = null;
        }
        /// <summary>
        /// Returns the wrapped delegate itself, not a wrapper, so it may be null.
        /// </summary>
        public static implicit operator Action<object>(Command cmd){
            return cmd.executeAct;
        }
        public static implicit operator Command(Action<object> e){
            return new Command(e);
        }
        /// <summary>
        /// The parameterless action is wrapped in a lambda that ignores the command parameter.
        /// </summary>
        public static implicit operator Command(Action e){
            return new Command(x => e());
        }
        /// <summary>
        /// The handler receives null for both sender and event args, whatever parameter Execute
        /// gets.
        /// </summary>
        public static implicit operator Command(EventHandler eh){
            return new Command(x => eh(null, null));
        }            
    }
}
