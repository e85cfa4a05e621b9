/*
 * Gives the tests two reflection helpers: RoundTrip writes an object with its parameterless
 * GetSerialization and loads that text into a new instance. Properties asserts equality for each
 * simple-valued public property of T, leaving collections and nested objects to the caller.
 */
using System;
using Xunit;

namespace CommonLibrary.Tests
{
    /// <summary>
    /// Test helpers: a GetSerialization / LoadSerialization round trip, and a comparison of every
    /// plain-valued public property.
    /// </summary>
    static class Same
    {
        public static T RoundTrip<T>(T source) where T : new()
        {
            // Type.EmptyTypes selects the parameterless overload, so a type with other
            // GetSerialization overloads does not make the lookup ambiguous.
            string xml = (string)typeof(T).GetMethod("GetSerialization", Type.EmptyTypes).Invoke(source, null);
            T loaded = new T();
            typeof(T).GetMethod("LoadSerialization", new[] { typeof(string) }).Invoke(loaded, new object[] { xml });
            return loaded;
        }

        public static void Properties<T>(T expected, T actual)
        {
            foreach (var property in typeof(T).GetProperties())
            {
                Type type = property.PropertyType;
                if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                    || type == typeof(DateTime) || type == typeof(Guid))
                {
                    Assert.True(Equals(property.GetValue(expected), property.GetValue(actual)),
                        property.Name + ": " + property.GetValue(expected) + " <> " + property.GetValue(actual));
                }
            }
        }
    }
}
