/*
 * Writes one ISerializable object to a file and reads it back, passing the binary-formatted bytes
 * through Rijndael encryption on write and decryption on read. Both methods build the cipher from
 * the same two static strings, so a file can only be read back with the key and IV it was written
 * with. Each method opens its own file stream, so the two calls share no state beyond those
 * strings. Reading resolves every type through CacheBinder, so an unexpected type name makes the
 * read fail.
 */
using System;
using System.Runtime.Serialization;
using System.IO;
using System.Text;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;


namespace TelleZa.QUAVETIA.MMG.Facade.Caching
{
    public class Serializer
    {
        // Chiave segreta attraverso cui vengono criptati i dati
        private static string kKey = "KEY_PLACEHOLDER_0123456789ABCDEF";
        // Vettore di Inizializzazione segreto attraverso cui vengono criptati i dati
        private static string kInitializer = "IV_PLACEHOLDER_0";

        public void SerializeObject(String filename, ISerializable objectToSerialize)
        {
            // FileMode.Create truncates an existing file before anything is written to it.
            Stream writeStream = File.Open(filename, FileMode.Create);
            BinaryFormatter bin = new BinaryFormatter();

            using (RijndaelManaged myRijndael = new RijndaelManaged())
            {
                myRijndael.Key = Encoding.ASCII.GetBytes(Serializer.kKey);
                myRijndael.IV = Encoding.ASCII.GetBytes(Serializer.kInitializer);
                ICryptoTransform encryptor = myRijndael.CreateEncryptor(myRijndael.Key, myRijndael.IV);

                // Disposing the CryptoStream writes the final padded block, so the file is
                // complete only once this using block has ended.
                using(CryptoStream cryptoStream = new CryptoStream(writeStream, encryptor, CryptoStreamMode.Write))
                {
                    bin.Serialize(cryptoStream, objectToSerialize);
                }
            }

            writeStream.Close();
            writeStream.Dispose();
        }

        public ISerializable DeSerializeObject(String filename)
        {
            ISerializable objectToSerialize = null;

            Stream readStream = File.Open(filename, FileMode.Open);
            BinaryFormatter bin = new BinaryFormatter();
            // Il file di cache puo' contenere solo InfoUserAuthentication: ogni altro tipo viene rifiutato
            bin.Binder = new CacheBinder();

            using (RijndaelManaged myRijndael = new RijndaelManaged())
            {
                myRijndael.Key = Encoding.ASCII.GetBytes(Serializer.kKey);
                myRijndael.IV = Encoding.ASCII.GetBytes(Serializer.kInitializer);
                ICryptoTransform decryptor = myRijndael.CreateDecryptor(myRijndael.Key, myRijndael.IV);

                using (CryptoStream cryptoStream = new CryptoStream(readStream, decryptor, CryptoStreamMode.Read))
                {
                    // A file written with a different key, or a damaged file, fails here with a
                    // CryptographicException. A type that is not allowed fails with a
                    // SerializationException from the binder. Either one reaches the caller.
                    objectToSerialize = (ISerializable)bin.Deserialize(cryptoStream);
                }
            }

            readStream.Close();
            readStream.Dispose();
            return objectToSerialize;
        }

        /// <summary>
        /// Only the type's full name is compared. assemblyName is ignored, so the name always
        /// resolves to the type as it is loaded in this process.
        /// </summary>
        private class CacheBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (typeName != typeof(InfoUserAuthentication).FullName)
                    throw new SerializationException("Type not allowed in cache file: " + typeName);

                return typeof(InfoUserAuthentication);
            }
        }
    }
}
