/*
 * Stamps bullet holes onto a renderer through a MaterialPropertyBlock, leaving the shared material
 * untouched. Twelve hole slots form a ring: the block's "CurrentHole" value names the slot the
 * next hit overwrites, and each hit position is written relative to the renderer's size.
 */
using UnityEngine;

public class StickmanSpriteBlood : MonoBehaviour
{
    private Renderer rend;
    private MaterialPropertyBlock propBlock;
    private int currentHole = 1;
    private void OnEnable()
    {
        rend = GetComponent<Renderer>();
        propBlock = new MaterialPropertyBlock();
        rend.GetPropertyBlock(propBlock);
        // Each enable resets all twelve slots to x -1 and y 1 and restarts the ring at slot 1.
        propBlock.SetVector("PositionHole1", new Vector4(-1, 1, 12, 1));
        propBlock.SetVector("PositionHole2", new Vector4(-1, 1, 12, 1));
        propBlock.SetVector("PositionHole3", new Vector4(-1, 1, 0, 1));
        propBlock.SetVector("PositionHole4", new Vector4(-1, 1, 231, 1));
        propBlock.SetVector("PositionHole5", new Vector4(-1, 1, 73, 1));
        propBlock.SetVector("PositionHole6", new Vector4(-1, 1, 34, 1));
        propBlock.SetVector("PositionHole7", new Vector4(-1, 1, 45, 1));
        propBlock.SetVector("PositionHole8", new Vector4(-1, 1, 16, 1));
        propBlock.SetVector("PositionHole9", new Vector4(-1, 1, 1, 1));
        propBlock.SetVector("PositionHole10", new Vector4(-1, 1, 2, 1));
        propBlock.SetVector("PositionHole11", new Vector4(-1, 1, 0, 1));
        propBlock.SetVector("PositionHole12", new Vector4(-1, 1, 56, 1));


        propBlock.SetInt("CurrentHole", 1);
        rend.SetPropertyBlock(propBlock);
    }

    public void ApplyDamage(Vector2 hitPosition)
    {

        Vector2 pos = ComputePosition(hitPosition);
    
        rend.GetPropertyBlock(propBlock);
        // The slot index is read back from the block, so the block rather than the field holds the
        // ring position.
        currentHole = propBlock.GetInt("CurrentHole");
        propBlock.SetVector("PositionHole" + currentHole, new Vector4(pos.x * 2, pos.y * 2, Random.Range(0, 250), 1));
        if (currentHole < 12)
        {
            currentHole++;
        }
        else
        {
            // After slot 12 the ring wraps, so the thirteenth hit overwrites slot 1.
            currentHole = 1;
        }
        propBlock.SetInt("CurrentHole", currentHole);
        rend.SetPropertyBlock(propBlock);
    }
    private Vector2 ComputePosition(Vector2 hitPos)
    {
        // Local hit offset divided by the renderer's bounds size, taken as absolute; e.g. local x
        // 0.5 over width 2 gives 0.25, which ApplyDamage doubles to 0.5.
        return new Vector2(Mathf.Abs(transform.InverseTransformPoint(hitPos).x / (rend.bounds.max.x-rend.bounds.min.x)),  Mathf.Abs(transform.InverseTransformPoint(hitPos).y / (rend.bounds.max.y - rend.bounds.min.y)));
    }

}
