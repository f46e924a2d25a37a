/*
 * Each frame swaps decal textures on Mat: the eye image in _DecalTex1 and the mouth image in
 * _DecalTex2. The eyes show Eye_Close briefly in each CloseTimes period when HumanFaceAnim's
 * PlayID is 1; otherwise they cycle through frames. The mouth set is switched by Anim.AnimID.
 * faceAnim is fetched in Start, so a HumanFaceAnim is needed on the same object.
 */
using UnityEngine;


public class HumanFace : MonoBehaviour {
    [System.Serializable]
    public class faceTex {
        public Texture2D[] texs2D;
        public int ID;
        public float PingPong = 0.5f;
    }
    public Material Mat;
    public int EyeID;
    public float CloseTimes = 3;
    public float CloseTime = 0.15f;
    public faceTex[] Eye;
    public Texture2D Eye_Close;
    public int MouthID;
    public faceTex[] Mouth;
    public Animations Anim;

    private HumanFaceAnim faceAnim;
    public int TexID;

    void Start()
    {
        faceAnim = GetComponent<HumanFaceAnim>();
    }
    void Update ()
    {
	    EyeMotor();
        MouthMotor();
	}

    void EyeMotor()
    {
        //闭眼动作
        if(faceAnim.PlayID == 1 && Time.time % CloseTimes <= CloseTime)
            CloseEye();
        else//睁眼
            OpenEye();
    }

    void OpenEye()
    {
        // The stored frame is shown first, and ID is advanced afterwards for the next update.
        TexID = Eye[EyeID].ID;
        Mat.SetTexture("_DecalTex1", Eye[EyeID].texs2D[TexID]);
        if(Eye[EyeID].texs2D.Length > 1)
            Eye[EyeID].ID = PlayTex(Eye[EyeID].ID, Eye[EyeID].PingPong, Eye[EyeID].texs2D.Length);
    }

    void CloseEye()
    {
        Mat.SetTexture("_DecalTex1", Eye_Close);
    }

    void MouthMotor()
    {
        if (MouthID < Mouth.Length)
            Mat.SetTexture("_DecalTex2", Mouth[MouthID].texs2D[Mouth[MouthID].ID]);
        if(Mouth[MouthID].texs2D.Length > 1)
            Mouth[MouthID].ID = PlayTex(Mouth[MouthID].ID, Mouth[MouthID].PingPong, Mouth[MouthID].texs2D.Length);

        if (Anim)
        {
            // AnimID 1 picks mouth 1 and AnimID 2 picks mouth 0; any other value keeps the current
            // mouth.
            if(Anim.AnimID == 1)
                MouthID = 1;
            if (Anim.AnimID == 2)
                MouthID = 0;
        }
    }

    /// <summary>
    /// Ignores the incoming i; the frame is floor(Time.time / time) mod len, so 1.3 / 0.5 gives 2,
    /// and 2 mod 2 gives frame 0.
    /// </summary>
    int PlayTex(int i = 0, float time = 0, int len = 1)
    {
        i = (int)(Time.time / time);
        i %= len;
        return i;
    }
}
