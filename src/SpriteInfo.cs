using UnityEngine;

// Texture coordinates of the sprite sheets. X4 = 2x2, X8 = 4x2, X16 = 4x4 cells, FRAME_nn counted row-major
// from the top-left cell. Every array follows the quad's vertex order: BL, BR, TL, TR.
// The slice halves follow the vertex order of StageHandler's slice meshes (vertical A|B, horizontal A|B,
// diagonal1 = DIALX, diagonal2 = DIARX), their texture coordinates squeezed into one cell.
[System.Serializable]
public class SpriteInfo : MonoBehaviour
{
	[System.NonSerialized]
	public static Vector2[] SPRITE_X4_FRAME_01 = Frame(2, 2, 1);
	[System.NonSerialized]
	public static Vector2[] SPRITE_X4_FRAME_02 = Frame(2, 2, 2);
	[System.NonSerialized]
	public static Vector2[] SPRITE_X4_FRAME_03 = Frame(2, 2, 3);
	[System.NonSerialized]
	public static Vector2[] SPRITE_X4_FRAME_04 = Frame(2, 2, 4);

	[System.NonSerialized]
	public static Vector2[] SPRITE_X8_FRAME_01 = Frame(4, 2, 1);
	[System.NonSerialized]
	public static Vector2[] SPRITE_X8_FRAME_02 = Frame(4, 2, 2);
	[System.NonSerialized]
	public static Vector2[] SPRITE_X8_FRAME_03 = Frame(4, 2, 3);
	[System.NonSerialized]
	public static Vector2[] SPRITE_X8_FRAME_04 = Frame(4, 2, 4);
	[System.NonSerialized]
	public static Vector2[] SPRITE_X8_FRAME_05 = Frame(4, 2, 5);
	[System.NonSerialized]
	public static Vector2[] SPRITE_X8_FRAME_06 = Frame(4, 2, 6);
	[System.NonSerialized]
	public static Vector2[] SPRITE_X8_FRAME_07 = Frame(4, 2, 7);
	[System.NonSerialized]
	public static Vector2[] SPRITE_X8_FRAME_08 = Frame(4, 2, 8);

	[System.NonSerialized]
	public static Vector2[] SPRITE_X16_FRAME_01 = Frame(4, 4, 1);
	[System.NonSerialized]
	public static Vector2[] SPRITE_X16_FRAME_02 = Frame(4, 4, 2);
	[System.NonSerialized]
	public static Vector2[] SPRITE_X16_FRAME_03 = Frame(4, 4, 3);
	[System.NonSerialized]
	public static Vector2[] SPRITE_X16_FRAME_04 = Frame(4, 4, 4);
	[System.NonSerialized]
	public static Vector2[] SPRITE_X16_FRAME_05 = Frame(4, 4, 5);
	[System.NonSerialized]
	public static Vector2[] SPRITE_X16_FRAME_06 = Frame(4, 4, 6);
	[System.NonSerialized]
	public static Vector2[] SPRITE_X16_FRAME_07 = Frame(4, 4, 7);
	[System.NonSerialized]
	public static Vector2[] SPRITE_X16_FRAME_08 = Frame(4, 4, 8);
	[System.NonSerialized]
	public static Vector2[] SPRITE_X16_FRAME_09 = Frame(4, 4, 9);
	[System.NonSerialized]
	public static Vector2[] SPRITE_X16_FRAME_11 = Frame(4, 4, 11);
	[System.NonSerialized]
	public static Vector2[] SPRITE_X16_FRAME_12 = Frame(4, 4, 12);
	[System.NonSerialized]
	public static Vector2[] SPRITE_X16_FRAME_13 = Frame(4, 4, 13);
	[System.NonSerialized]
	public static Vector2[] SPRITE_X16_FRAME_15 = Frame(4, 4, 15);

	// Texture coordinates of the slice halves over the whole texture, as (s, t) pairs.
	private static float[] VERT_A	= { 0f, 0f,		0.5f, 0f,	0f, 1f,		0.5f, 1f };
	private static float[] VERT_B	= { 0.5f, 0f,	1f, 0f,		0.5f, 1f,	1f, 1f };
	private static float[] HORI_A	= { 0f, 0.5f,	1f, 0.5f,	0f, 1f,		1f, 1f };
	private static float[] HORI_B	= { 0f, 0f,		1f, 0f,		0f, 0.5f,	1f, 0.5f };
	private static float[] DIALX_A	= { 0f, 0f,		1f, 0f,		0f, 1f };
	private static float[] DIALX_B	= { 0f, 1f,		1f, 1f,		1f, 0f };
	private static float[] DIARX_A	= { 0f, 0f,		0f, 1f,		1f, 1f };
	private static float[] DIARX_B	= { 0f, 0f,		1f, 1f,		1f, 0f };

	[System.NonSerialized]
	public static Vector2[] SPRITE_X8_FRAME_01_VERT_SLICE_A = Half(4, 2, 1, VERT_A);
	[System.NonSerialized]
	public static Vector2[] SPRITE_X8_FRAME_01_VERT_SLICE_B = Half(4, 2, 1, VERT_B);
	[System.NonSerialized]
	public static Vector2[] SPRITE_X8_FRAME_01_HORI_SLICE_A = Half(4, 2, 1, HORI_A);
	[System.NonSerialized]
	public static Vector2[] SPRITE_X8_FRAME_01_HORI_SLICE_B = Half(4, 2, 1, HORI_B);
	[System.NonSerialized]
	public static Vector2[] SPRITE_X8_FRAME_01_DIALX_SLICE_A = Half(4, 2, 1, DIALX_A);
	[System.NonSerialized]
	public static Vector2[] SPRITE_X8_FRAME_01_DIALX_SLICE_B = Half(4, 2, 1, DIALX_B);
	[System.NonSerialized]
	public static Vector2[] SPRITE_X8_FRAME_01_DIARX_SLICE_A = Half(4, 2, 1, DIARX_A);
	[System.NonSerialized]
	public static Vector2[] SPRITE_X8_FRAME_01_DIARX_SLICE_B = Half(4, 2, 1, DIARX_B);

	[System.NonSerialized]
	public static Vector2[] SPRITE_X8_FRAME_07_VERT_SLICE_A = Half(4, 2, 7, VERT_A);
	[System.NonSerialized]
	public static Vector2[] SPRITE_X8_FRAME_07_VERT_SLICE_B = Half(4, 2, 7, VERT_B);
	[System.NonSerialized]
	public static Vector2[] SPRITE_X8_FRAME_07_HORI_SLICE_A = Half(4, 2, 7, HORI_A);
	[System.NonSerialized]
	public static Vector2[] SPRITE_X8_FRAME_07_HORI_SLICE_B = Half(4, 2, 7, HORI_B);
	[System.NonSerialized]
	public static Vector2[] SPRITE_X8_FRAME_07_DIALX_SLICE_A = Half(4, 2, 7, DIALX_A);
	[System.NonSerialized]
	public static Vector2[] SPRITE_X8_FRAME_07_DIALX_SLICE_B = Half(4, 2, 7, DIALX_B);
	[System.NonSerialized]
	public static Vector2[] SPRITE_X8_FRAME_07_DIARX_SLICE_A = Half(4, 2, 7, DIARX_A);
	[System.NonSerialized]
	public static Vector2[] SPRITE_X8_FRAME_07_DIARX_SLICE_B = Half(4, 2, 7, DIARX_B);

	[System.NonSerialized]
	public static Vector2[] SPRITE_X4_FRAME_01_VERT_SLICE_A = Half(2, 2, 1, VERT_A);
	[System.NonSerialized]
	public static Vector2[] SPRITE_X4_FRAME_01_VERT_SLICE_B = Half(2, 2, 1, VERT_B);
	[System.NonSerialized]
	public static Vector2[] SPRITE_X4_FRAME_01_HORI_SLICE_A = Half(2, 2, 1, HORI_A);
	[System.NonSerialized]
	public static Vector2[] SPRITE_X4_FRAME_01_HORI_SLICE_B = Half(2, 2, 1, HORI_B);
	[System.NonSerialized]
	public static Vector2[] SPRITE_X4_FRAME_01_DIALX_SLICE_A = Half(2, 2, 1, DIALX_A);
	[System.NonSerialized]
	public static Vector2[] SPRITE_X4_FRAME_01_DIALX_SLICE_B = Half(2, 2, 1, DIALX_B);
	[System.NonSerialized]
	public static Vector2[] SPRITE_X4_FRAME_01_DIARX_SLICE_A = Half(2, 2, 1, DIARX_A);
	[System.NonSerialized]
	public static Vector2[] SPRITE_X4_FRAME_01_DIARX_SLICE_B = Half(2, 2, 1, DIARX_B);

	// The whole cell: (s, t) at the four corners.
	private static Vector2[] Frame(int columns, int rows, int frame) {
		return Half(columns, rows, frame, new float[] { 0f, 0f, 1f, 0f, 0f, 1f, 1f, 1f });
	}

	// (s, t) pairs mapped into cell 'frame' of a columns x rows sheet.
	private static Vector2[] Half(int columns, int rows, int frame, float[] st) {
		float cellWidth		= 1f / columns;
		float cellHeight	= 1f / rows;
		float u0			= ((frame - 1) % columns) * cellWidth;
		float v0			= 1f - ((frame - 1) / columns + 1) * cellHeight;
		
		Vector2[] uv		= new Vector2[st.Length / 2];
		for(int i = 0; i < uv.Length; i++)
			uv[i] = new Vector2(u0 + st[2 * i] * cellWidth, v0 + st[2 * i + 1] * cellHeight);
		return uv;
	}
}
