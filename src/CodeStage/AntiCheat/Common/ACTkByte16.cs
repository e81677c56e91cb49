/*
 * A serializable value struct of sixteen public byte fields, b1 through b16, in declaration order.
 */
using System;

namespace CodeStage.AntiCheat.Common
{
	[Serializable]
	public struct ACTkByte16
	{
		public Byte b1;
		public Byte b2;
		public Byte b3;
		public Byte b4;
		public Byte b5;
		public Byte b6;
		public Byte b7;
		public Byte b8;
		public Byte b9;
		public Byte b10;
		public Byte b11;
		public Byte b12;
		public Byte b13;
		public Byte b14;
		public Byte b15;
		public Byte b16;
	}
}
