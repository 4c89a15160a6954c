/*
 * A generic type holding private start and end ints and an int-keyed dictionary of T.
 */
using UnityEngine;
using System.Collections.Generic;

public class RangebleArray<T>{

	int startValue;
	int endValue;

	Dictionary<int, T> data = new Dictionary<int, T>();
}
