/*
 * Checks Command: it runs a wrapped Action<object>, answers CanExecute from its subscribed
 * predicates, converts to and from delegates, and stops acting once its action link is removed.
 */
using System;
using ArithCollect;
using Xunit;

public class CommandTests
{
    [Fact]
    public void Command_runs_its_action_and_asks_its_predicate()
    {
        object got = null;
        var cmd = new Command(p => got = p);
        // With no predicate subscribed, CanExecute is true for any parameter.
        Assert.True(cmd.CanExecute(1));
        cmd.Execute("go");
        Assert.Equal("go", got);

        Func<object, bool> onlyInts = p => p is int;
        cmd.CanExecuteContent += onlyInts;
        Assert.True(cmd.CanExecute(3));
        Assert.False(cmd.CanExecute("x"));

        Action<object> back = cmd;
        back("again");
        Assert.Equal("again", got);

        // Once the link is removed, Execute does nothing and the conversion back to Action<object>
        // yields null.
        cmd.RemoveActLink();
        cmd.Execute("lost");
        Assert.Equal("again", got);
        Assert.Null((Action<object>)cmd);
    }

    [Fact]
    public void Conversions_make_commands_that_run_the_delegate()
    {
        int plain = 0, handler = 0;
        object got = null;
        Command a = (Action<object>)(p => got = p);
        // Action and EventHandler conversions ignore the parameter. The EventHandler receives a
        // null sender and null args.
        Command b = (Action)(() => plain++);
        Command c = (EventHandler)((s, e) => { Assert.Null(s); Assert.Null(e); handler++; });
        a.Execute(5);
        b.Execute("ignored");
        c.Execute("dropped");
        Assert.Equal(5, got);
        Assert.Equal(1, plain);
        Assert.Equal(1, handler);
    }

    [Fact]
    public void Unsubscribed_predicate_no_longer_decides_and_the_last_one_counts()
    {
        var cmd = new Command(null);
        Func<object, bool> no = p => false;
        Func<object, bool> yes = p => true;
        cmd.CanExecuteContent += no;
        Assert.False(cmd.CanExecute(null));
        // When several predicates are subscribed, the last one decides. Removing "no" a second
        // time changes nothing, and with none left CanExecute is true again.
        cmd.CanExecuteContent += yes;
        Assert.True(cmd.CanExecute(null));
        cmd.CanExecuteContent -= yes;
        Assert.False(cmd.CanExecute(null));
        cmd.CanExecuteContent -= no;
        cmd.CanExecuteContent -= no;
        Assert.True(cmd.CanExecute(null));
    }
}
