using System;

namespace Chess.Model
{
	/// <summary>
	/// A move fits the rule when every one of its conditions holds.
	/// </summary>
	public class Rule
	{
		private Func<Movement, bool>[] conditions;

		public Rule(params Func<Movement, bool>[] conditions)
		{
			this.conditions = conditions;
		}

		public bool fits(Movement m)
		{
			foreach (Func<Movement, bool> condition in conditions) {
				if (!condition(m)) {
					return false;
				}
			}
			return true;
		}
	}
}
