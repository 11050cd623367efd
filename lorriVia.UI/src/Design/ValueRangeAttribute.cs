/*
 * An attribute that records a minimum, maximum and step as untyped objects, which the slider
 * editor reads to set up its range. None of the three may be null.
 */
using System;

namespace lorriVia.UI.Design
{
	public class ValueRangeAttribute : Attribute
	{
		public ValueRangeAttribute(object min, object max)
		{
			if (min == null)
				throw new ArgumentNullException("min");
			if (max == null)
				throw new ArgumentNullException("max");
			
			_min = min;
			_max = max;
			// Without a step argument, the step is zero converted to the maximum's type, so max 1f
			// gives step 0f and max 10 gives step 0.
			_step = Convert.ChangeType(0, _max.GetType());
		}

		public ValueRangeAttribute(object min, object max, object step)
		{
			if (min == null)
				throw new ArgumentNullException("min");
			if (max == null)
				throw new ArgumentNullException("max");
			if (step == null)
				throw new ArgumentNullException("step");
			
			_min = min;
			_max = max;
			_step = step;
		}

		public object Minimum {
			get {
				return _min;
			}
		}
		
		public object Maximum {
			get {
				return _max;
			}
		}
		
		public object Step {
			get {
				return _step;
			}
		}
		
		public override bool Equals(object obj) 
		{
			ValueRangeAttribute o = obj as ValueRangeAttribute;
			
			// Two instances are equal only when base equality holds and the min, max and step are
			// each equal.
			return (base.Equals(obj)
					&& o != null
					&& _min.Equals(o._min)
					&& _max.Equals(o._max)
					&& _step.Equals(o._step));	
		} 
		
		public override int GetHashCode()
		{
			return base.GetHashCode() ^ _min.GetHashCode() ^ _max.GetHashCode() ^ _step.GetHashCode();
		}
		
		private object _min, _max, _step;
	}
}
