/*
 * Converts objects to BinaryFormatter bytes, optionally wrapped as Base64 text, and back again.
 * Serializing returns null for types not marked serializable, and the string form passes that null
 * through. Every deserialize path goes through the byte-array overload, which binds type names
 * through GameTypeBinder. The generic overloads cast with as, so a stream of another type yields
 * null rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// Functions to serialize objects into strings and byte arrays
/// </summary>
public class BinarySerialization
{
    public static string SerializeObjectToString(object o)
    {
        byte[] bytes = SerializeObjectToByteArray(o);
        if (bytes != null)
            return Convert.ToBase64String(bytes);
        return null;
    }

    public static byte[] SerializeObjectToByteArray(object o)
    {
        // o must not be null, since GetType is called on it.
        if (!o.GetType().IsSerializable)
            return null;

        using (MemoryStream memStream = new MemoryStream())
        {
            BinaryFormatter formatter = new BinaryFormatter();

            formatter.Serialize(memStream, o);

            return memStream.ToArray();
        }
    }

    public static object DeserializeObject(string str)
    {
        byte[] bytes = System.Convert.FromBase64String(str);
        return DeserializeObject(bytes);
    }

    public static object DeserializeObject(byte[] byteArray)
    {
        using (MemoryStream memStream = new MemoryStream(byteArray))
        {
            BinaryFormatter formatter = new BinaryFormatter();
            // Every type named in the stream must pass GameTypeBinder, or deserialization throws
            // SerializationException.
            formatter.Binder = new GameTypeBinder();

            return formatter.Deserialize(memStream);
        }
    }

    public static T DeserializeObject<T>(byte[] byteArray) where T : class
    {
        object o = DeserializeObject(byteArray);
        return o as T;
    }

    public static T DeserializeObject<T>(string str) where T : class
    {
        object o = DeserializeObject(str);
        return o as T;
    }

    /// <summary>
    /// Only lets the game's own types, primitives, strings and lists of them be deserialized
    /// </summary>
    private sealed class GameTypeBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            // Resolves the type from the stream's own type and assembly names. A name that cannot
            // be resolved is rejected the same way as a disallowed type.
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (type == null || !IsAllowed(type))
                throw new SerializationException("Type not allowed: " + typeName);
            return type;
        }

        private static bool IsAllowed(Type type)
        {
            // Arrays are judged by their element type, and generics pass only as List<> with
            // allowed arguments, checked recursively. For example, List<int[]> passes, while
            // List<object> or any Dictionary fails.
            if (type.IsArray)
                return IsAllowed(type.GetElementType());
            if (type.IsGenericType)
            {
                if (type.GetGenericTypeDefinition() != typeof(List<>))
                    return false;
                foreach (Type argument in type.GetGenericArguments())
                {
                    if (!IsAllowed(argument))
                        return false;
                }
                return true;
            }
            return type.Assembly == typeof(BinarySerialization).Assembly || type.IsPrimitive || type.IsEnum || type == typeof(string);
        }
    }
}
