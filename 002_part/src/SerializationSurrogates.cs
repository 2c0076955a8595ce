/*
 * Lets .NET formatters store Unity value types that are not marked serializable. Each sealed class
 * implements ISerializationSurrogate for one type. Once a class is registered with a
 * SurrogateSelector for that type, the formatter calls GetObjectData to write the fields under
 * short names and SetObjectData to rebuild the value. The names and stored types must match
 * exactly between writing and reading. Because these types are structs, SetObjectData edits an
 * unboxed copy and returns it, and that returned object becomes the deserialized value.
 */
using System;
using System.Runtime.Serialization;
using UnityEngine;

/// <summary>
/// Keeps all four channels as bytes, so the range stays 0 to 255.
/// </summary>
internal sealed class Color32Surrogate : ISerializationSurrogate
{
    public Color32Surrogate()
    {

    }

    // Method called to serialize a Color32 object.
    public void GetObjectData(System.Object obj,
                              SerializationInfo info, StreamingContext context)
    {

        Color32 color32 = (Color32)obj;
        info.AddValue("r", color32.r);
        info.AddValue("g", color32.g);
        info.AddValue("b", color32.b);
        info.AddValue("a", color32.a);
    }

    // Method called to deserialize a Color32 object.
    public System.Object SetObjectData(System.Object obj, SerializationInfo info,
                                       StreamingContext context, ISurrogateSelector selector)
    {

        Color32 color32 = (Color32)obj;
        // Each channel is read back as a Byte, under the same name that GetObjectData wrote.
        color32.r = (System.Byte)info.GetValue("r", typeof(System.Byte));
        color32.g = (System.Byte)info.GetValue("g", typeof(System.Byte));
        color32.b = (System.Byte)info.GetValue("b", typeof(System.Byte));
        color32.a = (System.Byte)info.GetValue("a", typeof(System.Byte));
        // Assigning to obj only changes the local reference; the return value carries the rebuilt
        // colour.
        obj = color32;
        return obj;
    }
}

/// <summary>
/// Float colour channels are stored as Single without clamping, so values above 1 survive a round
/// trip unchanged.
/// </summary>
internal sealed class ColorSurrogate : ISerializationSurrogate
{
    public ColorSurrogate()
    {

    }

    // Method called to serialize a Color object.
    public void GetObjectData(System.Object obj,
                              SerializationInfo info, StreamingContext context)
    {

        Color color = (Color)obj;
        info.AddValue("r", color.r);
        info.AddValue("g", color.g);
        info.AddValue("b", color.b);
        info.AddValue("a", color.a);
    }

    // Method called to deserialize a Color object.
    public System.Object SetObjectData(System.Object obj, SerializationInfo info,
                                       StreamingContext context, ISurrogateSelector selector)
    {

        Color color = (Color)obj;
        color.r = (System.Single)info.GetValue("r", typeof(System.Single));
        color.g = (System.Single)info.GetValue("g", typeof(System.Single));
        color.b = (System.Single)info.GetValue("b", typeof(System.Single));
        color.a = (System.Single)info.GetValue("a", typeof(System.Single));
        obj = color;
        return obj;
    }
}

/// <summary>
/// All four components x, y, z and w are stored raw, so a quaternion comes back exactly as written,
/// normalised or not.
/// </summary>
internal sealed class QuaternionSurrogate : ISerializationSurrogate
{
    public QuaternionSurrogate()
    {

    }

    // Method called to serialize a Quaternion object.
    public void GetObjectData(System.Object obj,
                              SerializationInfo info, StreamingContext context)
    {

        Quaternion quaternion = (Quaternion)obj;
        info.AddValue("x", quaternion.x);
        info.AddValue("y", quaternion.y);
        info.AddValue("z", quaternion.z);
        info.AddValue("w", quaternion.w);
    }

    // Method called to deserialize a Quaternion object.
    public System.Object SetObjectData(System.Object obj, SerializationInfo info,
                                       StreamingContext context, ISurrogateSelector selector)
    {

        // Reads the same four names back as Single. If a name is missing, GetValue throws.
        Quaternion quaternion = (Quaternion)obj;
        quaternion.x = (System.Single)info.GetValue("x", typeof(System.Single));
        quaternion.y = (System.Single)info.GetValue("y", typeof(System.Single));
        quaternion.z = (System.Single)info.GetValue("z", typeof(System.Single));
        quaternion.w = (System.Single)info.GetValue("w", typeof(System.Single));
        obj = quaternion;
        return obj;
    }
}

/// <summary>
/// Vector2 has only x and y, so only two entries are written and read.
/// </summary>
internal sealed class Vector2Surrogate : ISerializationSurrogate
{
    public Vector2Surrogate()
    {

    }

    // Method called to serialize a Vector2 object.
    public void GetObjectData(System.Object obj,
                              SerializationInfo info, StreamingContext context)
    {

        Vector2 vector2 = (Vector2)obj;
        info.AddValue("x", vector2.x);
        info.AddValue("y", vector2.y);

    }

    // Method called to deserialize a Vector2 object.
    public System.Object SetObjectData(System.Object obj, SerializationInfo info,
                                       StreamingContext context, ISurrogateSelector selector)
    {

        Vector2 vector2 = (Vector2)obj;
        vector2.x = (System.Single)info.GetValue("x", typeof(System.Single));
        vector2.y = (System.Single)info.GetValue("y", typeof(System.Single));

        obj = vector2;
        return obj;
    }
}

internal sealed class Vector3Surrogate : ISerializationSurrogate
{
    public Vector3Surrogate()
    {

    }

    // Method called to serialize a Vector3 object.
    public void GetObjectData(System.Object obj,
                              SerializationInfo info, StreamingContext context)
    {

        // The unboxing cast needs obj to be exactly a boxed Vector3. A boxed Vector2 or Vector4
        // throws InvalidCastException.
        Vector3 vector3 = (Vector3)obj;
        info.AddValue("x", vector3.x);
        info.AddValue("y", vector3.y);
        info.AddValue("z", vector3.z);
    }

    // Method called to deserialize a Vector3 object.
    public System.Object SetObjectData(System.Object obj, SerializationInfo info,
                                       StreamingContext context, ISurrogateSelector selector)
    {

        Vector3 vector3 = (Vector3)obj;
        vector3.x = (System.Single)info.GetValue("x", typeof(System.Single));
        vector3.y = (System.Single)info.GetValue("y", typeof(System.Single));
        vector3.z = (System.Single)info.GetValue("z", typeof(System.Single));

        obj = vector3;
        return obj;
    }
}

/// <summary>
/// Mirrors QuaternionSurrogate field for field, but for Vector4.
/// </summary>
internal sealed class Vector4Surrogate : ISerializationSurrogate
{
    public Vector4Surrogate()
    {

    }

    // Method called to serialize a Vector4 object.
    public void GetObjectData(System.Object obj,
                              SerializationInfo info, StreamingContext context)
    {

        Vector4 vector4 = (Vector4)obj;
        info.AddValue("x", vector4.x);
        info.AddValue("y", vector4.y);
        info.AddValue("z", vector4.z);
        info.AddValue("w", vector4.w);
    }

    // Method called to deserialize a Vector4 object.
    public System.Object SetObjectData(System.Object obj, SerializationInfo info,
                                       StreamingContext context, ISurrogateSelector selector)
    {

        Vector4 vector4 = (Vector4)obj;
        vector4.x = (System.Single)info.GetValue("x", typeof(System.Single));
        vector4.y = (System.Single)info.GetValue("y", typeof(System.Single));
        vector4.z = (System.Single)info.GetValue("z", typeof(System.Single));
        vector4.w = (System.Single)info.GetValue("w", typeof(System.Single));

        obj = vector4;
        return obj;
    }
}
