// Plain stand-in for the Boo.Lang and UnityScript.Lang runtimes that the game calls (not on NuGet).
using System;
using System.Collections;
using System.Collections.Generic;

namespace Boo.Lang
{
	/// <summary>
	/// Runtime helpers for compiled Boo and UnityScript code: equality, truth tests and array
	/// comparison read any numeric type as a double, and the generator base classes only keep a
	/// state and a current value for subclasses to advance.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	public class DuckTypedAttribute : Attribute { }

	public abstract class GenericGenerator<T> : IEnumerable<T>
	{
		public abstract IEnumerator<T> GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}

	public class GenericGeneratorEnumerator<T> : IEnumerator<T>, IEnumerator
	{
		protected int _state;
		protected T _current;
		public T Current => _current;
		object IEnumerator.Current => _current;
		public virtual bool MoveNext() => false;
		public virtual void Reset() { }
		public void Dispose() { }

		protected bool Yield(int state, T value)
		{
			_state = state;
			_current = value;
			return true;
		}

		protected bool YieldDefault(int state) => Yield(state, default(T));
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		static bool IsNumber(object o) => o is sbyte || o is byte || o is short || o is ushort || o is int || o is uint
			|| o is long || o is ulong || o is float || o is double || o is decimal;

		public static bool EqualityOperator(object a, object b)
		{
			if (a == null || b == null) return a == b;
			if (IsNumber(a) && IsNumber(b)) return Convert.ToDouble(a) == Convert.ToDouble(b);
			return a.Equals(b);
		}

		public static bool ToBool(object o)
		{
			if (o == null) return false;
			if (o is bool b) return b;
			if (IsNumber(o)) return Convert.ToDouble(o) != 0;
			if (o is string s) return s.Length > 0;
			return true;
		}

		public static object Coerce(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value)) return value;
			if (value is IConvertible) return Convert.ChangeType(value, type);
			return value;
		}

		public static string op_Addition(string a, object b) => a + b;

		public static bool op_Equality(Array a, Array b)
		{
			if (a == null || b == null) return a == b;
			if (a.Length != b.Length) return false;
			for (int i = 0; i < a.Length; i++)
				if (!EqualityOperator(a.GetValue(i), b.GetValue(i))) return false;
			return true;
		}
	}
}

namespace UnityScript.Lang
{
	public static class Extensions
	{
		public static int get_length(string s) => s.Length;
		public static int get_length(Array a) => a.Length;
	}

	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object o) => o is IEnumerable e ? e.GetEnumerator() : (IEnumerator)o;
		public static void Update(IEnumerator e, object value) { }
	}
}
