/*
 * Initializes every injected automated action on Start and, on Dispose, disposes those actions
 * that implement IDisposable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Ralrarex.Common.App;
using Ralrarex.Common.Interfaces;

using MoreLinq;

namespace Ralrarex.Ui.Services {
	public class AutomatedActionStarter : IStartableComponent, IDisposable {
		private readonly IEnumerable<IAutomatedAction> _automatedActions;

		public AutomatedActionStarter(IEnumerable<IAutomatedAction> automatedActions) {
			_automatedActions = automatedActions;
		}

		public void Dispose() {
			_automatedActions.OfType<IDisposable>().ForEach(disposable => disposable.Dispose());
		}

		public async Task Start() {
			foreach (var automatedAction in _automatedActions) {
				// Each Initialize is awaited before the next begins, so actions initialize one at
				// a time in enumeration order.
				await automatedAction.Initialize();
			}
		}
	}
}
