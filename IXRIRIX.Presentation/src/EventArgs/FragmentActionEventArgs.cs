using System;
using IXRIRIX.Common.Presentation;
using UC.Domain.Models;

namespace IXRIRIX.Presentation.EventArgs
{
    /// <summary>
    /// Something a fragment asks the application to do (open a view, dial, quit ...); the presenter
    /// carries it out.
    /// </summary>
    public class FragmentActionEventArgs : System.EventArgs
    {
        public enum ActionType
        {
            Navigate,
            Restore,
            Quit,
            MakeCall,
            PickupCall,
            Email,
            Website,
            ResetProductCode,
        }

        protected FragmentActionEventArgs(ActionType type)
        {
            Type = type;
        }

        public ActionType Type { get; }

        /// <summary>
        /// The number, address, URL or product code the action is about.
        /// </summary>
        public string Value { get; protected set; }

        /// <summary>
        /// Who is called (null when only the number is known).
        /// </summary>
        public ContactModel Contact { get; protected set; }

        /// <summary>
        /// Told of the outcome of a call request (null on success).
        /// </summary>
        public Action<Exception> Completed { get; protected set; }

        public static FragmentActionEventArgs Navigate(string role, StateObject state = null)
            => new NavigateFragmentActionEventArgs(role, state);

        public static FragmentActionEventArgs Navigate<T>(StateObject state = null) where T : IView
            => new NavigateFragmentActionEventArgs(typeof(T), state);

        public static FragmentActionEventArgs Restore() => new FragmentActionEventArgs(ActionType.Restore);

        public static FragmentActionEventArgs Quit() => new FragmentActionEventArgs(ActionType.Quit);

        public static FragmentActionEventArgs MakeCall(string tel, ContactModel contact, Action<Exception> completed)
            => new FragmentActionEventArgs(ActionType.MakeCall) { Value = tel, Contact = contact, Completed = completed };

        public static FragmentActionEventArgs PickupCall(string tel, ContactModel contact, Action<Exception> completed)
            => new FragmentActionEventArgs(ActionType.PickupCall) { Value = tel, Contact = contact, Completed = completed };

        public static FragmentActionEventArgs Email(string address)
            => new FragmentActionEventArgs(ActionType.Email) { Value = address };

        public static FragmentActionEventArgs Website(string url)
            => new FragmentActionEventArgs(ActionType.Website) { Value = url };

        public static FragmentActionEventArgs ResetProductCode(string productCode)
            => new FragmentActionEventArgs(ActionType.ResetProductCode) { Value = productCode };

        public override string ToString() => $"{Type}: {Value}";
    }

    /// <summary>
    /// Open a view, given by type or by <see cref="ViewRole"/>.
    /// </summary>
    public class NavigateFragmentActionEventArgs : FragmentActionEventArgs
    {
        public NavigateFragmentActionEventArgs(Type viewType, StateObject state = null)
            : base(ActionType.Navigate)
        {
            ViewType = viewType;
            State = state;
        }

        public NavigateFragmentActionEventArgs(string role, StateObject state = null)
            : base(ActionType.Navigate)
        {
            Role = role;
            State = state;
        }

        public Type ViewType { get; }

        public string Role { get; }

        public StateObject State { get; }

        public override string ToString() => $"{Type}: {Role ?? ViewType?.FullName}";
    }
}
