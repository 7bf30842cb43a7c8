using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class MathUtil
{
    /// <summary>
    /// Draws an index with the given weights. When every weight is 0, returns rates.Count.
    /// </summary>
    public static int GetRandomRate(List<int> _rates)
    {
        int total = 0;
        foreach (int i in _rates)
        {
            total += i;
        }
        if (total <= 0)
        {
            return _rates.Count;
        }

        int value = UnityEngine.Random.Range(0, total);
        for (int i = 0; i < _rates.Count; ++i)
        {
            if (value < _rates[i])
            {
                return i;
            }
            value -= _rates[i];
        }
        return _rates.Count;
    }

    /// <summary>
    /// Quadratic Bezier through p0 and p2 with p1 as control point.
    /// </summary>
    public static Vector3 GetBezier3(Vector3 _p0, Vector3 _p1, Vector3 _p2, float _t)
    {
        float u = 1.0f - _t;
        return _p0 * (u * u) + _p1 * (2.0f * u * _t) + _p2 * (_t * _t);
    }

    /// <summary>
    /// The UI camera's world point that shows over the world camera's view of _pos.
    /// </summary>
    public static Vector3 GetWorldToUIPoint(Camera _worldCam, Camera _uiCam, Vector3 _pos, Vector3 _offset)
    {
        Vector3 point = _uiCam.ScreenToWorldPoint(_worldCam.WorldToScreenPoint(_pos));
        point.z = 0.0f;
        return point + _offset;
    }

    /// <summary>
    /// Digits grouped by thousands, e.g. 1234567 gives "1,234,567".
    /// </summary>
    public static string GetlongGoldString(long _value)
    {
        return _value.ToString("#,##0", CultureInfo.InvariantCulture);
    }

    public static string GetGoldString(int _value)
    {
        return GetlongGoldString(_value);
    }

    /// <summary>
    /// With units, 12500 gives "12.5K" (then M and B); without, as GetlongGoldString.
    /// </summary>
    public static string GetMoney(long _value, bool _unit = true)
    {
        if (!_unit)
        {
            return GetlongGoldString(_value);
        }

        string[] units = { "", "K", "M", "B" };
        double value = _value;
        int unit = 0;
        while (unit < units.Length - 1 && Math.Abs(value) >= 1000)
        {
            value /= 1000;
            ++unit;
        }
        return (Math.Truncate(value * 10) / 10).ToString("0.#", CultureInfo.InvariantCulture) + units[unit];
    }

    public static int GetHour(int _second)
    {
        return _second / 3600;
    }

    public static int GetMinute(int _second)
    {
        return _second % 3600 / 60;
    }

    public static int GetSecond(int _second)
    {
        return _second % 60;
    }
}
