using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace ArithCollect{
    public class Command : ICommand{
        private Func<object, bool> dg;
        public event Func<object,bool> CanExecuteContent{
            add{
                Func<object, bool> orginLink;
                Func<object, bool> tryLink;
                orginLink = dg;
                do
                {
                    tryLink = orginLink;
                    Func<object, bool> passLink;
                    passLink = (Func<object, bool>)Delegate.Combine(tryLink, value);
                    // Swap in the combined list only if dg still holds the list it was built from.
                    // If another thread changed dg in the meantime, retry with the value it now
                    // holds so that neither subscription is lost.
                    orginLink = System.Threading.Interlocked.CompareExchange<Func<object, bool>>(ref dg, passLink, tryLink);
                } while (orginLink!=tryLink);
            }
            remove{
                Func<object, bool> orginLink;
                Func<object, bool> tryLink;
                orginLink = dg;
                do
                {
                    tryLink = orginLink;
                    Func<object, bool> passLink;
                    // Removing a handler that is not subscribed yields the same list, so the swap
                    // still succeeds and nothing changes.
                    passLink = (Func<object, bool>)Delegate.Remove(tryLink, value);
                    orginLink = System.Threading.Interlocked.CompareExchange<Func<object, bool>>(ref dg, passLink, tryLink);
                } while (orginLink!=tryLink);
            }
        }
        public bool CanExecute(object parameter){
            // With no predicate subscribed the command may always run. With several, only the last
            // one's result counts.
            return (dg == null) ? true : dg(parameter);


        }
        private EventHandler dh;
        public event EventHandler CanExecuteChanged{
            add{
                EventHandler sourceLink;
                EventHandler tryLink;
                sourceLink = dh;
                do
                {
                    tryLink = sourceLink;
                    EventHandler passLink;
                    passLink = (EventHandler)Delegate.Combine((Delegate)tryLink, value);
                    sourceLink = System.Threading.Interlocked.CompareExchange<EventHandler>(ref dh, passLink, tryLink);
                } while (sourceLink != tryLink);
            }
            remove{
                EventHandler sourceLink;
                EventHandler tryLink;
                sourceLink = dh;
                do
                {
                    tryLink = sourceLink;
                    EventHandler passLink;
                    passLink = (EventHandler)Delegate.Remove((Delegate)tryLink, value);
                    sourceLink = System.Threading.Interlocked.CompareExchange<EventHandler>(ref dh, passLink, tryLink);
                } while (sourceLink != tryLink);
            }
        }
        private Action<Object> executeAct;
        public void Execute(object parameter){
            // After RemoveActLink, or when built with null, Execute does nothing.
            if (executeAct!=null)
            {
                executeAct(parameter);
            }
        }
        public Command(Action<Object> ec){
            this.executeAct = ec;
        }
        public void RemoveActLink(){
            executeAct = null;
        }
        public static implicit operator Action<object>(Command cmd){
            return cmd.executeAct;
        }
        public static implicit operator Command(Action<object> e){
            return new Command(e);
        }
        public static implicit operator Command(Action e){
            // The command parameter is ignored.
            Action<object> tri = x => e();
            return new Command(tri);
        }
        public static implicit operator Command(EventHandler eh){
            // The handler always gets a null sender and null args, and the command parameter is
            // dropped.
            Action<object> tri = x => eh(null, null);
            return new Command(tri);
        }            
    }
}
