/*
 * Floating damage text that starts at the entity's position when attached, then rises on its own
 * without following the entity until it reaches maxfHeight and destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;
public class UIDamagePanel : UIPanelEntity
{
    public Text     textShow;
    float           m_time;
    public uTools.uTweenScale   scaleTween;
    public uTools.uTweenAlpha   alphaTween;
    public float                maxMoveSpeed = 3.0f;
    public float                maxfHeight = 3.0f;

    protected Vector3 m_firstPosition = Vector3.zero;
    protected Vector3 m_uiPos = Vector3.zero;

    public override void SetEntity(Transform _entity)
    {
        base.SetEntity(_entity);
        if( null == _entity )
        {
            // A null or destroyed entity closes the panel right away instead of showing it.
            Close();
            return;
        }

        if( null != scaleTween )
        {
            scaleTween.ResetPosition(); 
        }

        if( null != alphaTween )
        {
            alphaTween.ResetPosition(); 
        }
        m_firstPosition = _entity.position;
    }

    public void SetText( string _text, Color _color )
    {
        if( null == textShow )
        {
            return;
        }
        textShow.text = _text;
        textShow.color = _color;
    }

    /// <summary>
    /// Replaces the follow-the-entity logic of the base class: the offset grows by maxMoveSpeed per
    /// second, so with both values at 3 the text rises for about one second before the object is
    /// destroyed.
    /// </summary>
    public override void UpdateLogic()
    {
        if( null == m_entityBase )
        {
            Object.Destroy( this.gameObject );
            return;
        }
        m_uiPos.y += maxMoveSpeed * Time.deltaTime;
        if( maxfHeight <= m_uiPos.y )
        {
            Object.Destroy( this.gameObject );
            return;
        }
        SetPosition( m_firstPosition + m_uiPos );
    }
}
