using System;
using System.Collections.Generic;

namespace AlreRia.Core
{
    /// <summary>
    /// A keyed value that tracks whether it was ever set and announces each real change to both its
    /// own and the type-wide listeners.
    /// </summary>
    public class SettingProperty<T>
    {
        private T _value;

        /// <summary>
        /// Событие вызывается при изменении значения
        /// </summary>
        public event Action<string, T> ValueChanged = (a, b) => { };

        /// <summary>
        /// Ключ параметра
        /// </summary>
        public readonly string Key;

        /// <summary>
        /// Установить или получить значение параметра. При изменении поднимается событие ValueChanged. Если параметр не содержит значения
        /// при обращении к Value бросает InvalidOperationException.
        /// </summary>
        public T Value
        {
            get
            {
                // An unset property throws rather than return default(T); use GetValueOrDefault
                // when absence is expected.
                if (!HasValue)
                    throw new InvalidOperationException("Property must have a value.");

                return _value;
            }
            set
            {
                // Setting an equal value on a property that already has one raises no events; the
                // first assignment always raises them, even if it equals default(T).
                if (HasValue && EqualityComparer<T>.Default.Equals(_value, value))
                    return;

                HasValue = true;
                _value = value;
                // Instance listeners run before the static Events<T> listeners; ValueChanged
                // starts with an empty handler so it is never null.
                ValueChanged(Key, value);
                Events<T>.ValueChanged(Key, value);
            }
        }

        /// <summary>
        /// Чтобы параметр можно было сериализировать
        /// 
        /// </summary>
        public SettingProperty()
        {

        }

        /// <summary>
        /// Создание параметра с уже определённым значением
        /// </summary>
        /// <param name="key">Ключ</param>
        /// <param name="value">Значение</param>
        public SettingProperty(string key, T value)
        {
            // Constructing with a value raises no change events.
            HasValue = true;
            Key = key;
            _value = value;
        }

        /// <summary>
        /// Возвращает значение параметра. Если значения нет, возвращается значение по умолчанию
        /// </summary>
        /// <param name="defaultValue">Значение по умолчанию, если параметр не содержит значения</param>
        /// <returns>Заначение параметра</returns>
        public T GetValueOrDefault(T defaultValue = default(T))
        {
            return !HasValue ? defaultValue : Value;
        }

        /// <summary>
        /// Есть легальное значение или параметр <see cref="Value"/> может бросать исключение 
        /// </summary>
        public bool HasValue { get; private set; }

        /// <summary>
        /// Bypasses the HasValue check and yields default(T) for an unset property; a null property
        /// throws NullReferenceException.
        /// </summary>
        public static implicit operator T(SettingProperty<T> property)
        {
            return property._value;
        }
    }

    /// <summary>
    /// Стандартные события, которые связаны с класом SettingProperty. То есть, нет необходимости создавать новые параметры только для выполнения этих событий.
    /// </summary>
    /// <typeparam name="T">Тип значения</typeparam>
    public static class Events<T>
    {
        /// <summary>
        /// Shared by all SettingProperty of the same T, keyed by the property's Key.
        /// </summary>
        public static event Action<string, T> OnValueChanged;

        public static void ValueChanged(string Key, T value)
        {
            OnValueChanged?.Invoke(Key, value);
        }
    }
}
