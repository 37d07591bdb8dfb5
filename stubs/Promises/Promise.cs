// Stand-in for the promise library that the maker's SDK answers its network calls with (namespace Promises):
// a result that arrives later, read by polling the state.
using System;

namespace Promises
{
	public enum PromiseState
	{
		Pending,
		Fulfilled,
		Rejected
	}

	public class Promise<T>
	{
		public PromiseState state { get; private set; }

		// The value once fulfilled; default until then and when rejected.
		public T result { get; private set; }

		// Why it was rejected.
		public Exception error { get; private set; }

		public void Fulfill(T value)
		{
			CheckPending();
			result = value;
			state = PromiseState.Fulfilled;
		}

		public void Reject(Exception reason)
		{
			CheckPending();
			error = reason;
			state = PromiseState.Rejected;
		}

		void CheckPending()
		{
			if (state != PromiseState.Pending)
				throw new InvalidOperationException("The promise is already " + state);
		}
	}
}
