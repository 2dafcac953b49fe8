/*
 * Pairs a data object with an integer priority for a C5 priority queue, and Handle keeps that
 * entry's queue handle. CompareTo and Equals look only at priority, and + and - return a new Prio
 * with the shifted priority.
 */
using System;
using System.Security.Permissions;

using C5;

namespace UIP.Client
{
	public class Prio<D> : IComparable<Prio<D>> where D : class
	{
		private IPriorityQueueHandle<Prio<D>> _Handle = null;
		public IPriorityQueueHandle<Prio<D>> Handle {
			get { return _Handle; }
			set { _Handle = value; }
		}
		public readonly D data;
		public int priority;
		public Prio(D data, int priority)
		{
			this.data = data;
			this.priority = priority;
		}
		public int CompareTo(Prio<D> that)
		{
			// A null other makes this instance sort after it.
			if (that == null) return 4;
			return this.priority.CompareTo(that.priority);
		}
		public bool Equals(Prio<D> that)
		{
			return this.priority == that.priority;
		}
		public static Prio<D> operator +(Prio<D> tp, int delta)
		{
			return new Prio<D>(tp.data,  tp.priority+delta);
		}
		public static Prio<D> operator -(Prio<D> tp, int delta)
		{
			return new Prio<D>(tp.data, tp.priority - delta);
		}
		public override string ToString()
		{
			return String.Format("{0}[{1}]", this.data, this.priority);
		}
	}
}
