using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

namespace Utils
{
	/// <summary>
	/// Summary description for Encryption.
	/// </summary>
	public class Encryption
	{
		public Encryption()
		{
		}

		/// <summary>
		/// Summary for TrilpleDES class.
		/// </summary>
		public class TrilpleDES
		{
			// Private shared encryption key
			private byte [] sharedKey =
				new byte [] { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08,
							  0x09, 0x0A, 0x0B, 0x0C, 0x0D, 0x0E, 0x0F, 0x10,
							  0x11, 0x12, 0x13, 0x14, 0x15, 0x16, 0x17, 0x18 };
			// Private shared vector
			private byte [] sharedVector =
				new byte [] { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };

			/// <summary>
			/// Encrypts the specified string
			/// </summary>
			/// <param name="val">The string to encrypt</param>
			/// <returns>Returns encrypted string with base 64</returns>
			public string Encrypt (string val)
			{
				// Triple DES uses the fixed 24-byte key and 8-byte IV above, so equal inputs
				// always give equal output and any instance can decrypt another's. Changing either
				// array makes values stored earlier unreadable.
				TripleDESCryptoServiceProvider encryptInstance =
					new TripleDESCryptoServiceProvider();

				// UTF-8 is used here, and Decrypt must use the same encoding.
				byte [] plainData = Encoding.UTF8.GetBytes (val);

				MemoryStream memStream = new MemoryStream();
				CryptoStream encryptStream =
					new CryptoStream ((Stream)memStream,
					encryptInstance.CreateEncryptor(sharedKey, sharedVector),
					CryptoStreamMode.Write);

				encryptStream.Write (plainData, 0, plainData.Length);
				// Closing writes the final padded block, so memStream is read only after this.
				// Output is a multiple of 8 bytes: "V42" is 3 bytes, becomes 8 bytes, then 12
				// base64 characters.
				encryptStream.Close();

				return Convert.ToBase64String (memStream.ToArray());
			}

			/// <summary>
			/// Decrypts the specified string
			/// </summary>
			/// <param name="val">Expects encrypted string as base 64</param>
			/// <returns>Returns decrypted string</returns>
			public string Decrypt (string val)
			{
				TripleDESCryptoServiceProvider decryptInstance =
					new TripleDESCryptoServiceProvider();

				// Input that is null or not valid base64 throws here, before any decryption.
				byte [] encodedData = Convert.FromBase64String (val);

				MemoryStream memStream = new MemoryStream();
				CryptoStream decryptStream =
					new CryptoStream ((Stream)memStream,
					decryptInstance.CreateDecryptor(sharedKey, sharedVector),
					CryptoStreamMode.Write);

				try
				{
					decryptStream.Write (encodedData, 0, encodedData.Length);
					// FlushFinalBlock checks and strips the padding, so data encrypted with
					// another key or IV, or damaged data, usually throws here.
					decryptStream.FlushFinalBlock();
					decryptStream.Close();
				}
				catch (Exception E)
				{
					throw (E);

				}
				// Must decode as UTF-8 to match Encrypt.
				return Encoding.UTF8.GetString (memStream.ToArray());
			}
		}

		/// <summary>
		/// Summary description for Rijndeal.
		/// </summary>
		public class Rijndeal
		{

			//Text encryption

			/// <summary>
			/// Encrypts the specified text using specified key and IV
			/// </summary>
			/// <param name="clearData">Source text</param>
			/// <param name="Key">Key</param>
			/// <param name="IV">IV value</param>
			/// <returns>Encrypted data</returns>
			public byte[] Encrypt(byte[] clearData, byte[] Key, byte[] IV) 
			{

				//The place to store the enciphered data
				MemoryStream ms = new MemoryStream();

				//inititate algorithm
				Rijndael alg = Rijndael.Create();
				
				// The key must be 16, 24 or 32 bytes and the IV 16 bytes, or these assignments
				// throw.
				alg.Key = Key;
				alg.IV = IV;

				//Create cryptostream for writing encryptedp data to data stream
				CryptoStream cs = new CryptoStream(ms, alg.CreateEncryptor(),CryptoStreamMode.Write);
				
				//write the clear data to cryptostrem
				cs.Write(clearData, 0, clearData.Length);
				
				//close cryptostream
				cs.Close();
				
				//assign the enciphered data to buffer array
				byte[] encryptedData = ms.ToArray();

				//return the encrypted data
				return encryptedData;
				
			}

			/// <summary>
			/// Encrypts string
			/// </summary>
			/// <param name="clearText">Source string to be encrypted</param>
			/// <param name="Password">Password to use for encryption</param>
			public string Encrypt(string clearText, string Password)
			{

				//converts the source txt to bytes
				byte[] clearBytes = 
					System.Text.Encoding.Unicode.GetBytes(clearText);
				
				//initiate derivebytes to get key and IV
				PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, new byte[] {0x00, 0x01, 
												  0x02, 0x03, 0x04, 
												  0x05, 0x06, 0x07, 
												  0x08, 0x09, 0x0A, 
												  0x0B, 0x0C});

				//use encryptbytes method (overloaded method which accepts bytearray, key and IV) to
				//encrypt the source text and store into encrypteddata byte array
				byte[] encryptedData = 
					Encrypt(clearBytes, 
					pdb.GetBytes(32), pdb.GetBytes(16));
				
				//return encrypted data
				return Convert.ToBase64String(encryptedData);
			}
			
			/// <summary>
			/// Encrypts clear data using specified password
			/// </summary>
			/// <param name="clearData">Clear data to be encrypted</param>
			/// <param name="Password">Password to use for encryption</param>
			/// <returns>Encrypted data</returns>
			public byte[] Encrypt(byte[] clearData, string Password) 
			{

				//again initiate derivebytes to get key and IV
				PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, new byte[] {0x00, 0x01, 
												  0x02, 0x03, 0x04, 
												  0x05, 0x06, 0x07, 
												  0x08, 0x09, 0x0A, 
												  0x0B, 0x0C});
				//call the method which accepts bytearray, key and IV
				return Encrypt(clearData, pdb.GetBytes(32), pdb.GetBytes(16));

			}

			/// <summary>
			/// Encrypts the specified file using specified password
			/// </summary>
			/// <param name="fileIn">Physical path of source file</param>
			/// <param name="fileOut">Physical path where destination file should be</param>
			/// <param name="Password">Password</param>
			public void Encrypt(string fileIn, string fileOut,string Password) 
			{

				//open the input file's stream using passed physical path of source file
				FileStream fin = new FileStream(fileIn, FileMode.Open, FileAccess.Read);

				//open the output file's stream using passed physical path of destination file
				FileStream fout = new FileStream(fileOut, FileMode.Create, FileAccess.Write);

				//intitate deriveBytes class to get key and IV
				PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, new byte[] {0x00, 0x01, 
												  0x02, 0x03, 0x04, 
												  0x05, 0x06, 0x07, 
												  0x08, 0x09, 0x0A, 
												  0x0B, 0x0C});

				// The password overloads all use the same salt and take the key before the IV.
				// Keeping that order is what lets Decrypt rebuild the same pair.
				Rijndael alg = Rijndael.Create();
				
				// Takes 32 bytes for the key and then the next 16 for the IV from the same
				// derivation stream. Swapping these calls or changing a size gives a different key
				// and IV, and existing files could no longer be decrypted.
				alg.Key = pdb.GetBytes(32);
				alg.IV = pdb.GetBytes(16);

				//create cryptostream to write encrypted data to destination stream
				CryptoStream cs = new CryptoStream(fout, alg.CreateEncryptor(), CryptoStreamMode.Write);

				// Reads up to 4096 bytes per pass. The final pass reads 0 bytes, writes nothing,
				// and ends the loop.
				int bufferLen = 4096;
				byte[] buffer = new byte[bufferLen];

				int bytesRead;

				//Read clear data from source stream and encrypt using cryptstream and
				//write it to destination txt buffer size at a time till source stream end reached
				do 
				{
					//source stream read
					bytesRead = fin.Read(buffer, 0, bufferLen);
					
					//write the same to destinat ion stream via cryptostream
					cs.Write(buffer, 0, bytesRead);
				} while(bytesRead != 0);

				//close cryptostream
				cs.Close();
				
				//close input stream
				fin.Close();

			}

			/// <summary>
			/// Decrypts the specified data using specified key and IV. Kind of overloaded
			/// method. This method accepts byte array and returns decrypted data in byte array
			/// </summary>
			/// <param name="cipherData">Encrypted data</param>
			/// <param name="Key">Key</param>
			/// <param name="IV">IV</param>
			/// <returns>Decrypted data</returns>
			public byte[] Decrypt(byte[] cipherData, byte[] Key, byte[] IV) 
			{

				// Decryption is the reverse of the three-argument Encrypt and needs the same key
				// and IV.
				MemoryStream ms = new MemoryStream();

				// Padding is removed when cs is closed, so a wrong key or damaged data throws
				// there rather than at Write.
				Rijndael alg = Rijndael.Create();
				
				alg.Key = Key;
				alg.IV = IV;

				//Create cryptstream writes decrypted data to memory stream
				CryptoStream cs = new CryptoStream(ms, alg.CreateDecryptor(),CryptoStreamMode.Write);
				
				//Write chiper data to cryptostream
				cs.Write(cipherData, 0, cipherData.Length);
				
				//close cryptostream
				cs.Close();
				
				//decrypted data from ms is coverted into aray
				byte[] decryptedData = ms.ToArray();

				//return decrypted data;
				return decryptedData;
				
			}

			/// <summary>
			/// Decrypts the specified string using specified password. Kind of overloaded
			/// method. This method accepts string returns string
			/// </summary>
			/// <param name="cipherText">Encrypted data</param>
			/// <param name="Password">Password</param>
			/// <returns>Decrypted string</returns>
			public string Decrypt(string cipherText, string Password) 
			{

				//convert the cipherfile into byte array
				byte[] cipherBytes = Convert.FromBase64String(cipherText);

				//get key and IV value by using password
				PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, new byte[] {0x00, 0x01, 
												  0x02, 0x03, 0x04, 
												  0x05, 0x06, 0x07, 
												  0x08, 0x09, 0x0A, 
												  0x0B, 0x0C});

				//call overloaded decrypt method which accepts byte array and returns
				//decrypted byte array
				byte[] decryptedData = 
					Decrypt(cipherBytes, 
					pdb.GetBytes(32), pdb.GetBytes(16));

				//convert decrypted byte array to string and return it
				return System.Text.Encoding.Unicode.GetString(decryptedData);
			}
			
			/// <summary>
			/// Decrypts the specified byte array using specified password. Kind of overloaded
			/// method. This method accepts byte array as cipherdata returns byte array
			/// </summary>
			/// <returns>Decrypted byte array</returns>
			public byte[] Decrypt(byte[] cipherData, string Password) 
			{

				//get key and IV by using password
				PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, new byte[] {0x00, 0x01, 
												  0x02, 0x03, 0x04, 
												  0x05, 0x06, 0x07, 
												  0x08, 0x09, 0x0A, 
												  0x0B, 0x0C});
				
				//call the overloaded method of decrypt which accepts byte array of cipher data
				//key & IV and returns byte array
				return Decrypt(cipherData, pdb.GetBytes(32), pdb.GetBytes(16));

			}

			/// <summary>
			/// Decrypts the specified file using specified password
			/// </summary>
			/// <param name="fileIn">Physical path of source file</param>
			/// <param name="fileOut">Physical path of destination file</param>
			/// <param name="Password">Password</param>
			public void Decrypt(string fileIn, string fileOut,string Password) 
			{

				//FileStream filenames are  self explanatary
				FileStream fin = new FileStream(fileIn, FileMode.Open, FileAccess.Read);
				// FileMode.Create truncates an existing output file, so fileOut should not be the
				// same path as fileIn.
				FileStream fout = new FileStream(fileOut, FileMode.Create, FileAccess.Write);

				//Get the key and IV
				PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, new byte[] {0x00, 0x01, 
												  0x02, 0x03, 0x04, 
												  0x05, 0x06, 0x07, 
												  0x08, 0x09, 0x0A, 
												  0x0B, 0x0C});
				
				//create rijndael managed class and assign key and IV values to decrypt the data
				Rijndael alg = Rijndael.Create();
				
				// Must follow the same order and sizes as the file Encrypt, key first and then IV,
				// or the derived values differ.
				alg.Key = pdb.GetBytes(32);
				alg.IV = pdb.GetBytes(16);

				// Closing cs after the loop writes the last block and also closes fout.
				CryptoStream cs = new CryptoStream(fout, alg.CreateDecryptor(), CryptoStreamMode.Write);

				// Works in 4096-byte chunks, so files of any size are processed without loading
				// them whole.
				int bufferLen = 4096;
				byte[] buffer = new byte[bufferLen];

				int bytesRead;

				//Decrypt the source stream using cryptostream and write it to destination 
				//stream buffer size at a time till source stream end is reached
				do 
				{
					//read from cipher stream
					bytesRead = fin.Read(buffer, 0, bufferLen);
					
					//write to deccryption stream
					cs.Write(buffer, 0, bytesRead);
				} while(bytesRead != 0);

				//close cryptostream
				cs.Close();

				//close input stream
				fin.Close();

			}
		}

	}
}
