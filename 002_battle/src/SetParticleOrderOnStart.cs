/*
 * On Start, finds the canvas of the nearest PanelBase parent, or else of a MainUI parent, and
 * raises the particle renderers under this object above it. If neither is found, nothing changes.
 */
using UnityEngine;

public class SetParticleOrderOnStart : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        SetOrderInLayer(gameObject);
    }

    // 设置特效的层级，把特效下所有启用发射的粒子系统的渲染器层级提到所在画布之上
    private void SetOrderInLayer(GameObject effect)
    {
        Canvas parentCanvas = null;
        PanelBase panelBase = effect.GetComponentInParent<PanelBase>();
        if (null != panelBase) // 战斗界面内的特效
        {
            parentCanvas = panelBase.Canvas;
        }
        else // 主界面内的特效UI
        {
            MainUI mainUI = effect.GetComponentInParent<MainUI>();
            if (null != mainUI)
            {
                parentCanvas = mainUI.Canvas;
            }
        }

        if (null == parentCanvas)
        {
            return;
        }

        int orderLayer = parentCanvas.sortingOrder;
        
        // Passing true includes inactive children, so effects switched off at Start still get
        // sorted.
        ParticleSystem[] all_particles = effect.GetComponentsInChildren<ParticleSystem>(true);

        for (int i = 0; i < all_particles.Length; ++i)
        {
            // Systems with emission disabled keep their order.
            if (!all_particles[i].emission.enabled)
            {
                continue;
            }
            Renderer _renderer = all_particles[i].GetComponent<Renderer>();
            if (null != _renderer && _renderer.enabled)
            _renderer.sortingOrder += orderLayer + 1;
        }
    }
}
