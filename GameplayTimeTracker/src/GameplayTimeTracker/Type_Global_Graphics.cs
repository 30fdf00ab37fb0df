/*
 * Declares three enums: graphics platform with Unknown first, DirectInput wrapper library, and a
 * window corner position with None first.
 */
using System.Drawing;
using System.Windows.Forms;

namespace GamePlayTimeTracker
{
	#region Types for Graphics

	public enum GraphicsPlatform { Unknown, DirectX , OpenGL }

	public enum MyDirectInputWrapper { SharpDX, SlimDX, ManagedDirectX }

	public enum MyWindowLocation { None, TopLeft, TopRight, BottomLeft, BottomRight }

	#endregion
}
