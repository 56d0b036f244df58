/*
 * Deep-copies an object by writing it with BinaryFormatter into a memory stream and reading it
 * back, so every object it reaches must be serializable.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

[Serializable]
public class CloneHelper
{

	/// <summary>
	/// 参照型の変数を完全コピー
	/// </summary>
	/// <typeparam name="T">コピーしたい型</typeparam>
	/// <param name="inTarget">コピーされるデータ</param>
	/// <returns>生成されたデータ</returns>
	public static T Clone<T>(T inTarget)
	{
		object result = null;

		// バイナリ認識でコピー

		using (var stream = new MemoryStream()) {
			var binaryFormatter = new BinaryFormatter();
			binaryFormatter.Serialize (stream, inTarget);
			// Rewind so Deserialize reads from the first written byte.
			stream.Position = 0;
			result = binaryFormatter.Deserialize (stream);
		}

		return (T)result;
	}
}
