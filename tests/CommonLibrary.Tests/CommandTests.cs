/*
 * Checks RelayCommand and RelayCommandObject. CanExecute is true without a predicate and otherwise
 * asks the predicate on each call. Execute runs the action, and only RelayCommandObject passes it
 * the argument. A null action throws ArgumentNullException.
 */
using System;
using Xunit;

namespace CommonLibrary.Tests
{
    public class CommandTests
    {
        [Fact]
        public void RelayCommandsRunTheirActionAndAskTheirPredicate()
        {
            int runs = 0;
            bool allowed = false;
            var plain = new RelayCommand(() => runs++);
            var guarded = new RelayCommand(() => runs += 10, () => allowed);
            Assert.True(plain.CanExecute(null));
            Assert.False(guarded.CanExecute(null));
            allowed = true;
            Assert.True(guarded.CanExecute(null));
            plain.Execute(null);
            guarded.Execute("ignored");
            // 1 from the plain command plus 10 from the guarded one gives 11.
            Assert.Equal(11, runs);

            object received = null;
            var withParameter = new RelayCommandObject(p => received = p, p => p is string);
            Assert.True(withParameter.CanExecute("text"));
            Assert.False(withParameter.CanExecute(5));
            Assert.True(new RelayCommandObject(p => { }).CanExecute(null));
            withParameter.Execute("text");
            Assert.Equal("text", received);

            Assert.Throws<ArgumentNullException>(() => new RelayCommand(null));
            Assert.Throws<ArgumentNullException>(() => new RelayCommandObject(null));
        }
    }
}
