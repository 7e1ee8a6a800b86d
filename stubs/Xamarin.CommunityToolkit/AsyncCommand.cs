// Stand-in for the Xamarin.CommunityToolkit package: the async commands MemoCard binds.
using System;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.CommunityToolkit.Extensions;

namespace Xamarin.CommunityToolkit.ObjectModel
{
    /// <summary>
    /// A command that runs a Task.
    /// </summary>
    public interface IAsyncCommand : ICommand
    {
    }

    /// <summary>
    /// A command that runs a Task with a parameter of type T.
    /// </summary>
    public interface IAsyncCommand<T> : ICommand
    {
    }

    /// <summary>
    /// Thrown when a command gets a parameter of another type than it takes.
    /// </summary>
    public class InvalidCommandParameterException : Exception
    {
        public InvalidCommandParameterException(Type expected, Type actual)
            : base($"Invalid type for parameter. Expected Type {expected}, but received Type {actual?.ToString() ?? "null"}")
        {
        }
    }

    /// <summary>
    /// Runs a Task with a parameter of type T. ICommand.Execute checks the parameter's type, starts the Task
    /// and leaves it running; a fault is re-thrown.
    /// </summary>
    public class AsyncCommand<T> : IAsyncCommand<T>
    {
        private readonly Func<T, Task> _execute;
        private readonly bool _allowsMultipleExecutions;
        private int _executionCount;

        public AsyncCommand(Func<T, Task> execute, bool allowsMultipleExecutions = true)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _allowsMultipleExecutions = allowsMultipleExecutions;
        }

        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// False while it runs when it allows one execution at a time.
        /// </summary>
        public bool CanExecute(object parameter) => _allowsMultipleExecutions || _executionCount == 0;

        private async Task ExecuteAsync(T parameter)
        {
            if (Interlocked.Increment(ref _executionCount) == 1 && !_allowsMultipleExecutions)
                RaiseCanExecuteChanged();
            try
            {
                await _execute(parameter).ConfigureAwait(false);
            }
            finally
            {
                if (Interlocked.Decrement(ref _executionCount) == 0 && !_allowsMultipleExecutions)
                    RaiseCanExecuteChanged();
            }
        }

        private void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);

        void ICommand.Execute(object parameter) => ExecuteAsync(ToParameter(parameter)).SafeFireAndForget();

        private static T ToParameter(object parameter)
        {
            if (parameter is T value)
                return value;
            var type = typeof(T).GetTypeInfo();
            if (parameter == null && (!type.IsValueType || Nullable.GetUnderlyingType(typeof(T)) != null))
                return default;
            throw new InvalidCommandParameterException(typeof(T), parameter?.GetType());
        }
    }

    /// <summary>
    /// Runs a Task; whatever parameter ICommand.Execute gets is ignored.
    /// </summary>
    public class AsyncCommand : AsyncCommand<object>, IAsyncCommand
    {
        public AsyncCommand(Func<Task> execute, bool allowsMultipleExecutions = true)
            : base(_ => execute(), allowsMultipleExecutions)
        {
            if (execute == null)
                throw new ArgumentNullException(nameof(execute));
        }
    }
}

namespace Xamarin.CommunityToolkit.Extensions
{
    /// <summary>
    /// Leaves a Task running and handles its fault.
    /// </summary>
    public static class SafeFireAndForgetExtensions
    {
        /// <summary>
        /// Awaits the task without blocking; a fault is re-thrown.
        /// </summary>
        public static async void SafeFireAndForget(this Task task) => await task.ConfigureAwait(false);
    }
}

namespace Xamarin.CommunityToolkit.Markup
{
    /// <summary>
    /// Grid row and column helpers of the Markup package; MemoCard only imports it.
    /// </summary>
    public static class GridRowsColumns
    {
    }
}
