using System;
using System.Linq;
using Autofac;
using Autofac.Core;
using IXRIRIX.Common.Presentation;
using IXRIRIX.Presentation.Views;

namespace IntegratorX.Shared
{
    /// <summary>
    /// Makes views from the pass's lifetime scope: a role names the view registered under it (as a
    /// named IView), a type is resolved as itself; the view's presenter comes with it.
    /// </summary>
    public class ViewFactory : IViewFactory
    {
        private readonly ILifetimeScope _scope;

        public ViewFactory(ILifetimeScope scope)
        {
            _scope = scope;
        }

        public IView CreateView(string role) => _scope.ResolveNamed<IView>(role);

        public IView CreateView(Type viewType) => (IView)_scope.Resolve(viewType);

        public Type GetViewTypeByRole(string role)
        {
            var registration = _scope.ComponentRegistry.RegistrationsFor(new KeyedService(role, typeof(IView))).LastOrDefault()
                               ?? throw new InvalidOperationException("No view for " + role);
            return registration.Activator.LimitType;
        }
    }
}
