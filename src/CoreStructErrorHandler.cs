/*
 * Turns a CoreStructErrorCode into its member name, or fixed text when the value is undefined.
 */
using System;

namespace MIP_Core_Tool
{
	public static class CoreStructErrorHandler
	{
		public static string ToErrorString(this CoreStructErrorCode errorCode)
		{
			if (!Enum.IsDefined(typeof(CoreStructErrorCode), errorCode))
			{
				return "Undefined error code";
			}
			return errorCode.ToString();
		}
	}
}
