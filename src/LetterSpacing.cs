/*
 * Spreads the characters of a UI Text apart by moving its mesh vertices sideways. ModifyMesh reads
 * the vertex stream and shifts each character's six vertices by its index times a width taken from
 * spacing and font size. It offsets each line by its alignment, so centred and right-aligned text
 * stays anchored, and then writes the stream back into the mesh. The VertexHelper overload is
 * empty, so only the Mesh overload changes anything.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

	/// <summary>
	/// Put Text's character apart from each other.
	/// </summary>
	[AddComponentMenu("UI/Effects/Letter Spacing", 14)]
	public class LetterSpacing : BaseMeshEffect
	{
		[SerializeField]
		private float m_spacing = 0f;
		protected LetterSpacing()
		{ }
		/// <summary>
		/// A new value marks the graphic's vertices dirty, so the mesh is rebuilt with the new
		/// offsets. Setting the same value again does nothing.
		/// </summary>
		public float spacing { get { return m_spacing; } set { if (m_spacing == value) return; m_spacing = value;  if (graphic != null) graphic.SetVerticesDirty(); } }
		public override void ModifyMesh(Mesh mesh)
		{
			List<UIVertex> stream = new List<UIVertex>();
			using (var vertexHelper = new VertexHelper(mesh))
			{
                vertexHelper.GetUIVertexStream(stream);
			}
			if (!IsActive())
				return;
			Text text = GetComponent<Text>();
			if (text == null)
			{
				Debug.LogWarning("LetterSpacing: Missing Text component");
				return;
			}
			string[] lines = text.text.Split('\n');
            Vector3 vet;
            // Spacing is scaled by font size. Spacing 10 with font size 30 puts 3 units between
            // successive characters.
            float letterWidth = spacing * text.fontSize / 100f;
            float temp = 0;
            int letterCount = 0;
            // temp is the alignment factor: 0 for left, 0.5 for centre and 1 for right.
            switch (text.alignment)
            {
                case TextAnchor.UpperLeft:
                case TextAnchor.MiddleLeft:
                case TextAnchor.LowerLeft:
                    temp = 0;
                    break;
                case TextAnchor.UpperCenter:
                case TextAnchor.MiddleCenter:
                case TextAnchor.LowerCenter:
                    temp = .5f;
                    break;
                case TextAnchor.UpperRight:
                case TextAnchor.MiddleRight:
                case TextAnchor.LowerRight:
                    temp = 1;
                    break;
            }
            for (int j = 0; j < lines.Length; ++j)//遍历每一行
            {
                string line = lines[j];//定义当前行
                // This is how far the line is pulled back. For a four-character line with width 3,
                // centred text gives 4.5, so the offsets are -4.5, -1.5, 1.5 and 4.5.
                // Right-aligned text gives 9, so the last character keeps its place.
                float halfLength = (line.Length - 1) * letterWidth * temp;//当前行的长度
                for (int i = 0; i < line.Length; i++) //遍历当前行的每个字符
                {
                    //每个字符的6个顶点在vertex集合中的下标
                    int vertexIndex1 = letterCount * 6;
                    int vertexIndex2 = letterCount * 6 + 1;
                    int vertexIndex3 = letterCount * 6 + 2;
                    int vertexIndex4 = letterCount * 6 + 3;
                    int vertexIndex5 = letterCount * 6 + 4;
                    int vertexIndex6 = letterCount * 6 + 5;

                    //定义每个字符的6个顶点在vertex集合中
                    if (vertexIndex4 > stream.Count - 1)
                        return;
                    UIVertex uIVertex1 = stream[vertexIndex1];
                    UIVertex uIVertex2 = stream[vertexIndex2];
                    UIVertex uIVertex3 = stream[vertexIndex3];
                    UIVertex uIVertex4 = stream[vertexIndex4];
                    UIVertex uIVertex5 = stream[vertexIndex5];
                    UIVertex uIVertex6 = stream[vertexIndex6];

                    //求出当前定点要偏移的坐标信息
                    vet = Vector3.right * (letterWidth * i - halfLength);
                    uIVertex1.position += vet;
                    uIVertex2.position += vet;
                    uIVertex3.position += vet;
                    uIVertex4.position += vet;
                    uIVertex5.position += vet;
                    uIVertex6.position += vet;

                    //赋值计算偏移后的定点信息
                    stream[vertexIndex1] = uIVertex1;
                    stream[vertexIndex2] = uIVertex2;
                    stream[vertexIndex3] = uIVertex3;
                    stream[vertexIndex4] = uIVertex4;
                    stream[vertexIndex5] = uIVertex5;
                    stream[vertexIndex6] = uIVertex6;


                    letterCount++;
                }
                // The code treats each line break as taking one six-vertex slot in the stream and
                // skips that slot before the next line.
                letterCount++;
            }
            
            // The shifted stream is written back only here, so an early return above leaves the
            // mesh unshifted.
            using (var vertexHelper = new VertexHelper()) {
                vertexHelper.AddUIVertexTriangleStream(stream);
                vertexHelper.FillMesh(mesh);
            }		
		}

		public override void ModifyMesh(VertexHelper vh)
		{
		}
	}
