using System;
using System.Collections;
using System.Collections.Generic;

namespace UIP.Util
{
	/// <summary>
	///  This class is a utility class that helps validating the passed in parameters.
	/// </summary>
	public static class Guard
	{
		/// <summary>
		/// This method throws an exception if the parameter passed is null.
		/// </summary>
		/// <param name="argumentValue">vlaue for the argument</param>
		/// <param name="argumentName">Name of the Argument</param>
		public static void ArgumentNotNull(object argumentValue, string argumentName)
		{
			// The parameter is object, so a non-nullable value type is boxed to a non-null object
			// and always passes.
			if (argumentValue == null)
			{
				throw new ArgumentNullException(argumentName);
			}
		}

		/// <summary>
		/// This method throws an exception if the argument passed in is either empty or null.
		/// </summary>
		/// <param name="argumentValue">value for the argument</param>
		/// <param name="argumentName">Name of the Argument</param>
		public static void ArgumentNotNullOrEmptyString(string argumentValue, string argumentName)
		{
			// Same checks as StringNotNullOrEmpty. Null gives ArgumentNullException. Empty gives
			// ArgumentException, whose message is just the argument name.
			ArgumentNotNull(argumentValue, argumentName);

			if (argumentValue.Length == 0)
			{
				throw new ArgumentException(argumentName);
			}
		}

		/// <summary>
		/// This method throws an exception if the string is either empty or null.
		/// </summary>
		/// <param name="argumentValue">string</param>
		/// <param name="argumentName">string</param>
		public static void StringNotNullOrEmpty(string argumentValue, string argumentName)
		{
			ArgumentNotNull(argumentValue, argumentName);

			if (argumentValue.Length == 0)
			{
				throw new ArgumentException(argumentName);
			}
		}

		/// <summary>
		/// This method throws an exception if the collection is either empty or null.
		/// </summary>
		/// <param name="argumentValue">ICollection</param>
		/// <param name="argumentName">string</param>
		public static void CollectionNotNullOrEmpty(ICollection argumentValue, string argumentName)
		{
			ArgumentNotNull(argumentValue, argumentName);

			// Only the count is checked, so null elements inside the collection are accepted.
			if (argumentValue.Count == 0)
			{
				throw new ArgumentException(argumentName);
			}
		}

		/// <summary>
		/// Ensures that a particular key is present in a dictionary.
		/// </summary>
		/// <param name="argumentValue">The dictionary to check.</param>
		/// <param name="argumentName">The name of the dictionary argument being checked.</param>
		/// <param name="expectedKey">The required key value.</param>
		/// <exception cref="KeyNotFoundException">If the key is not found in the dictionary.</exception>
		public static void ExpectedKeyPresentInDictionary(
			IDictionary argumentValue,
			string argumentName,
			object expectedKey)
		{
			// No null check here: a null dictionary throws NullReferenceException, not
			// KeyNotFoundException.
			if (!argumentValue.Contains(expectedKey))
			{
				throw new KeyNotFoundException(
					"The key " + expectedKey.ToString()
					+ "Is not present in " + argumentName + " dictionary");
			}
		}

		/// <summary>
		/// Ensures that all of the <paramref name="expectedKeys"/> are present in a dictionary.
		/// </summary>
		/// <param name="argumentValue">The dictionary to check.</param>
		/// <param name="argumentName">The name of the dictionary argument being checked.</param>
		/// <param name="expectedKeys">The keys that are expected to be present.</param>
		/// <exception cref="KeyNotFoundException">If any key is not found in the dictionary.</exception>
		public static void ExpectedKeysPresentInDictionary(
			IDictionary argumentValue,
			string argumentName,
			object[] expectedKeys)
		{
			// Stops at the first missing key. An empty array passes, and a null array throws
			// NullReferenceException.
			foreach (object key in expectedKeys)
			{
				ExpectedKeyPresentInDictionary(argumentValue, argumentName, key);
			}
		}
	}
}
