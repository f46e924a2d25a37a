/*
 * Aims a character rig at a world-space fire point each time UpdateModelRot runs. First the spine
 * yaws toward the target within a limit. Then the upper arm turns so the muzzle, or the hand,
 * lines up with the target. Last, the arm is pulled back if it strays too far from the body's
 * forward on one side. Two spine children, created on first use, supply the spine's current
 * forward and right directions for that last step. Awake must run first because the method reads
 * the cached self transform.
 */
using UnityEngine;

public class PlayerModelHelper : MonoBehaviour 
{
    public float MaxBodyRotAngle = 70;           //身体骨骼最大旋转角度（正负）
    public float MaxHandRotAngle = 70;           //手骨骼旋转灵敏度（大于180度则不翻转，小于90度则会左手和肚脐打架）
   
    public Transform bodySpine;             //body骨骼 spine脊椎
    public Transform bodyUpperArm;               //body左臂骨骼
    public Transform bodyHand;                   //body左手骨骼
    public Transform WeaponShootPoint;           //武器发射点
    private Transform forwardHelpTrans;          //forward辅助点
    private Transform rightHelpTrans;            //right辅助点
      
    [HideInInspector]
    public Transform self;   

    private Vector3 curFireModelFoward;       //employAim方法当前开火方向
    private Vector3 targetFireModelFoward;    //employAim方法目标开火方向
    private Vector3 A;
    private Vector3 B;     //放在外面，性能更好
    private Vector3 C;
    private float a;
    private float b;
    private float tempangle;
    private Vector3 localBodySpineEuler;      //body脊椎骨骼局部角度
    private Vector3 bodyForward;
    private Vector3 bodyRight;
    private float angleBetweenHandAndBodyForward;      //手和视角(forward)角度
    private Vector3 fixHandAxis;                       //矫正枪支防止打架的轴心
    private Transform endTrans;

    void Awake()
    {
        self = transform;
    }

    //fireTargetPos目标开火点（调用球形射线的点）
    public void UpdateModelRot(Vector3 fireTargetPos)
    {
        // The muzzle is used as the arm's end when assigned, otherwise the hand; one of them and
        // bodyUpperArm must be set.
        endTrans = WeaponShootPoint == null ? bodyHand : WeaponShootPoint;

        //(线面角主要用cos,sin)
        //身体脊椎向目标开火偏移（偏移线x，y）
        if (bodySpine != null) 
        {
            A = self.forward;
            B = self.right;
            C = fireTargetPos - bodySpine.position;
            tempangle = Vector3.Angle(A, C);
            // a and b are the target offset's projections on the character's forward and right
            // axes.
            a = C.magnitude * Mathf.Cos(tempangle * Mathf.Deg2Rad);
            tempangle = Vector3.Angle(C, B);
            b = C.magnitude * Mathf.Cos(tempangle * Mathf.Deg2Rad);
           
            // Yaw toward the target: forward 1 and right 1 gives Atan2 45, negated to -45;
            // straight right gives -90, clamped to -MaxBodyRotAngle.
            tempangle = Mathf.Atan2(b, a) * Mathf.Rad2Deg;
            tempangle = -tempangle;
            if (tempangle < -MaxBodyRotAngle)
                tempangle = -MaxBodyRotAngle;
            if (tempangle > MaxBodyRotAngle)
                tempangle = MaxBodyRotAngle;
            localBodySpineEuler = bodySpine.localEulerAngles;
            localBodySpineEuler.x = tempangle;
            localBodySpineEuler.z = 0;
            bodySpine.localEulerAngles = localBodySpineEuler;  //身体脊椎骨向目标向量偏移
        }
        curFireModelFoward = endTrans.position - bodyUpperArm.position;  //body手臂向前方向
        targetFireModelFoward = fireTargetPos - bodyUpperArm.position;  
        // Pre-multiplying applies the shoulder-to-end to shoulder-to-target turn in world space,
        // so the end lines up with the target.
        bodyUpperArm.rotation = Quaternion.FromToRotation(curFireModelFoward, targetFireModelFoward) * bodyUpperArm.rotation;

        GameObject helper;
        // Created once as spine children at local +Y and -Z, so their world offsets from the spine
        // give its current axes after the yaw above.
        if (forwardHelpTrans == null && bodySpine != null) 
        {
            helper = new GameObject("forward辅助点");
            helper.transform.parent = bodySpine;
            helper.transform.localPosition = new Vector3(0,1,0);
            helper.transform.localEulerAngles = Vector3.zero;
            forwardHelpTrans = helper.transform;
        }
        if (rightHelpTrans == null && bodySpine != null)
        {
            helper = new GameObject("right辅助点");
            helper.transform.parent = bodySpine;
            helper.transform.localPosition = new Vector3(0, 0, -1);
            helper.transform.localEulerAngles = Vector3.zero;
            rightHelpTrans = helper.transform;
        }
        if (forwardHelpTrans != null && rightHelpTrans != null) 
        {
            bodyForward = forwardHelpTrans.position - bodySpine.position;
            bodyRight = rightHelpTrans.position - bodySpine.position;
            curFireModelFoward = endTrans.position - bodyUpperArm.position;        //arm = handtrans - upperarmtrans
            // Only arms on the negative side of bodyRight are limited; an angle of 100 with a
            // limit of 70 turns the arm 30 about the axis perpendicular to both.
            if (Vector3.Dot(curFireModelFoward, bodyRight) < 0) 
            {
                angleBetweenHandAndBodyForward = Vector3.Angle(curFireModelFoward, bodyForward);    
                if (angleBetweenHandAndBodyForward > MaxHandRotAngle) 
                {
                    fixHandAxis = Vector3.Cross(curFireModelFoward, bodyForward);
                    bodyUpperArm.rotation = Quaternion.AngleAxis(angleBetweenHandAndBodyForward - MaxHandRotAngle, fixHandAxis) * bodyUpperArm.rotation;
                }
            }
        }
    }
}
