using System;
using System.Collections.Generic;
using System.Globalization;

public class Converter
{
    /// <summary>
    /// Reads a saved value (string, long, double or bool as MiniJSON gives them). Enums are read by
    /// name or number. The default comes back when the key is missing or the value does not convert.
    /// </summary>
    public static T Get<T>(Dictionary<string, object> _data, string _key, T _default)
    {
        object value;
        if (!_data.TryGetValue(_key, out value))
        {
            return _default;
        }
        return To(value, _default);
    }

    /// <summary>
    /// Reads a sheet cell by column name; an empty or missing cell gives the default.
    /// </summary>
    public static T Get<T>(Dictionary<string, string> _data, string _key, T _default)
    {
        string value;
        if (!_data.TryGetValue(_key, out value))
        {
            return _default;
        }
        return To(value, _default);
    }

    /// <summary>
    /// Reads a comma-separated sheet cell; an empty cell gives an empty list.
    /// </summary>
    public static List<T> GetList<T>(Dictionary<string, string> _data, string _key)
    {
        List<T> list = new List<T>();
        string value;
        if (!_data.TryGetValue(_key, out value) || string.IsNullOrEmpty(value))
        {
            return list;
        }
        foreach (string i in value.Split(','))
        {
            list.Add(To(i.Trim(), default(T)));
        }
        return list;
    }

    static T To<T>(object _value, T _default)
    {
        try
        {
            if (typeof(T).IsEnum)
            {
                return (T)Enum.Parse(typeof(T), Convert.ToString(_value, CultureInfo.InvariantCulture), true);
            }
            return (T)Convert.ChangeType(_value, typeof(T), CultureInfo.InvariantCulture);
        }
        catch
        {
            return _default;
        }
    }
}
