/*
 * Assigns the given shader to one material of the owner's Renderer and finishes in the same frame.
 */
using UnityEngine;



namespace HutongGames.PlayMaker.Actions
{
    [TooltipAttribute("设定Shader")]
    [ActionCategoryAttribute((ActionCategory)46)]
    public class SetShader : ComponentAction<Renderer>{

        [RequiredFieldAttribute]
        [CheckForComponentAttribute(typeof(Renderer))]
        public FsmOwnerDefault gameObject;
        public FsmInt materialIndex;
        [RequiredFieldAttribute]
        public FsmObject shader;
        [TooltipAttribute("操作的材质球")]
        [RequiredFieldAttribute]
        public FsmMaterial material;

        public override void OnEnter()
        {
            DoSetShader();
            Finish();
        }
        void DoSetShader()
        {
            var target = Fsm.GetOwnerDefaultTarget(gameObject);
            if (!UpdateCache(target))
            {
                return;
            }

            // Index 0 goes through renderer.material, which Unity turns into an instance for this
            // renderer before the shader is changed.
            if(materialIndex.Value == 0)
            {
                renderer.material.shader = (Shader)shader.Value;
            }
            else
            {
                // An index past the end of the array is ignored without a warning.
                if(renderer.materials.Length > materialIndex.Value)
                {
                    // get a copy of the materials array
                    var materials = renderer.materials;

                    // shader must hold a Shader, since its value is cast directly.
                    materials[materialIndex.Value].shader = (Shader)shader.Value;

                    // apply the materials
                    renderer.materials = materials;
                    
                }
            }

        }
        
    }
}
