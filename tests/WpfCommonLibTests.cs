/*
 * Tests the WpfCommonLib helpers. RelayCommand must pass its parameter to both the action and the
 * predicate, and it must raise CanExecuteChanged on request. NotificationObject must raise
 * PropertyChanged with an explicit name, a caller's name, or a name taken from an expression.
 */
using System.Collections.Generic;
using WpfCommonLib;
using Xunit;

namespace Tests
{
    public class WpfCommonLibTests
    {
        class Sample : NotificationObject
        {
            public int Prop
            {
                get { return 0; }
                // No name is passed here, yet the test expects "Prop", so the caller member's name
                // is used.
                set { RaisePropertyChanged(); }
            }

            public void RaiseNamed(string name)
            {
                RaisePropertyChanged(name);
            }

            public void RaiseFromExpression()
            {
                RaisePropertyChanged(() => Prop);
            }
        }

        [Fact]
        public void RelayCommand_ForwardsParameterCheckAndChangeNotice()
        {
            string received = null;
            bool allowed = false;
            // The predicate reads allowed on each call, so changing the local flips CanExecute on
            // the same command.
            var cmd = new RelayCommand<string>(p => received = p, p => allowed);

            cmd.Execute("x");
            Assert.Equal("x", received);
            Assert.False(cmd.CanExecute("x"));
            allowed = true;
            Assert.True(cmd.CanExecute("x"));
            Assert.True(new RelayCommand(p => { }).CanExecute());

            int raised = 0;
            cmd.CanExecuteChanged += (s, e) => raised++;
            cmd.RaiseCanExecuteChanged();
            Assert.Equal(1, raised);
        }

        [Fact]
        public void NotificationObject_RaisesGivenCallerAndExpressionNames()
        {
            var sample = new Sample();
            var names = new List<string>();
            sample.PropertyChanged += (s, e) => names.Add(e.PropertyName);

            sample.RaiseNamed("Other");
            sample.Prop = 1;
            sample.RaiseFromExpression();

            // One event is expected per call, in call order.
            Assert.Equal(new[] { "Other", "Prop", "Prop" }, names);
        }
    }
}
