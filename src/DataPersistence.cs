/*
 * Saves one object in the Windows registry and reads it back, using BinaryFormatter to turn it
 * into a byte array stored as a binary value. By default the value lives under HKEY_CURRENT_USER,
 * in a RibbonUI subkey of the product root key; RootKey, ProductRootKey and Key can change that
 * location. Key has no default, so it must be set before Store, which returns false otherwise.
 */
using System;
using System.IO;
using System.Runtime;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Microsoft.Win32;


public class DataPersistence
{
    /// <summary>
    /// Default constructor.
    /// </summary>
    public DataPersistence() { }

    /// <summary>
    /// Store the object in the registry.
    /// </summary>
    /// <param name="obj">object to be stored.</param>
    public bool Store(object obj)
    {
        // Without a value name there is nowhere to store the data, so nothing is written.
        if (m_ValueKey == null)
        {
            return false;
        }

        MemoryStream memStream = new MemoryStream();
        BinaryFormatter binFormatter = new BinaryFormatter();
        try
        {
            // Objects whose types cannot be serialized end here with false, and the registry is
            // not touched.
            binFormatter.Serialize(memStream, obj);
        }
        catch (SerializationException)
        {
            return false;
        }

        // Opens the product subkey for writing and creates it when it does not exist yet.
        RegistryKey myKey = m_RootKey.OpenSubKey(m_ProductRootKey, true);
        if (null == myKey)
        {
            myKey = m_RootKey.CreateSubKey(m_ProductRootKey);
        }
        if (null == myKey)
        {
            return false;
        }

        // GetBuffer hands over the stream's whole underlying array, which can hold unused bytes
        // past the serialized data; Deserialize in Restore reads only the object graph from the
        // start.
        myKey.SetValue(m_ValueKey, memStream.GetBuffer(), RegistryValueKind.Binary);
        myKey.Close();

        return true;
    }

    /// <summary>
    /// Restore the object from the registry.
    /// </summary>
    public object Restore()
    {
        // Returns null when the subkey or the value is missing, or when the stored bytes do not
        // deserialize.
        RegistryKey myKey = m_RootKey.OpenSubKey(m_ProductRootKey, true);
        if (null == myKey)
        {
            return null;
        }

        Object serializedObj = myKey.GetValue(m_ValueKey);
        myKey.Close();
        if (null == serializedObj)
        {
            return null;
        }

        MemoryStream memStream = new MemoryStream();
        BinaryFormatter binFormatter = new BinaryFormatter();

        byte[] buffer = serializedObj as byte[];
        memStream.Write(buffer, 0, buffer.Length);
        // The stream must be rewound after writing, or Deserialize would start reading at its end.
        memStream.Seek(0, SeekOrigin.Begin);

        Object obj = null;
        try
        {
            obj = binFormatter.Deserialize(memStream);
        }
        catch (SerializationException)
        {
            return null;
        }

        return obj;
    }

    /// <summary>
    /// Root key.
    /// </summary>
    public RegistryKey RootKey
    {
        get { return m_RootKey; }
        set { m_RootKey = value; }
    }

    /// <summary>
    /// Product RibbonUI root key under the rootKey;
    /// </summary>
    public string ProductRootKey
    {
        get { return m_ProductRootKey; }
        set { m_ProductRootKey = value; }
    }

    /// <summary>
    /// Key for storing the serialized object.
    /// </summary>
    public string Key
    {
        get { return m_ValueKey; }
        set { m_ValueKey = value; }
    }

    private string m_ValueKey;
    /// <summary>
    /// Defaults to HKEY_CURRENT_USER, so data is stored per Windows user.
    /// </summary>
    private RegistryKey m_RootKey = Registry.CurrentUser; //default value.
    /// <summary>
    /// Computed once per instance, when the instance is created.
    /// </summary>
    private string m_ProductRootKey = RibbonUIHelper.GetProductRootKey() + "\\RibbonUI"; //default value.
}
