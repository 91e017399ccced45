// Stand-in for eDriven's signals: slots connected to a signal are called, in order, on each emit.
using System.Collections.Generic;

namespace eDriven.Core.Signals
{
	public delegate void Slot(params object[] parameters);

	public interface ISignal
	{
		void Connect(Slot slot);
		void Emit(params object[] parameters);
	}

	public class Signal : ISignal
	{
		private readonly List<Slot> _slots = new List<Slot>();

		public void Connect(Slot slot)
		{
			_slots.Add(slot);
		}

		public void Emit(params object[] parameters)
		{
			foreach (var slot in _slots.ToArray())
				slot(parameters);
		}
	}
}
