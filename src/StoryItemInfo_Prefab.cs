/*
 * A collapsible entry in a story timeline. SetUp fills the title, background, time text and age
 * icon from a StoryInfo, rebuilds the sub-story prefabs stacked beneath, sums their heights as
 * negative offsets and draws a vertical line out of repeated line sprites. listItemOnclick
 * animates opening and closing with two chained iTween value tweens: opening grows the line and
 * then fades the content in with a per-sub-story stagger, and closing does the reverse. SetUp and
 * getContainerSize report a positive height, or closed_size while collapsed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class StoryItemInfo_Prefab : MonoBehaviour {
    /// <summary>
    /// storyIcon values 1–7 map to sprites "age_icon1".."age_icon7"; any other value leaves the
    /// sprite unchanged.
    /// </summary>
    public enum AgeType {
        age_1 = 1,
        age_2 = 2,
        age_3 = 3,
        age_4 = 4,
        age_5 = 5,
        age_6 = 6,
        age_7 = 7
    };
    public Transform substory_container;
    public GameObject info_container;

    public tk2dSprite bot_line_sprite;

    public tk2dSprite age_icon_sprite;
    public TextContent age_time_TC;
    public TextContent background_TC;
    public TextContent title_TC;

    public GameObject line_GO;
    public Transform lineup_T;
    
    
    private Game.StoryTimeLine.StoryInfo storyitemdata;


    public tk2dSprite title_btn_sprite;
    public Button title_btn;
    /// <summary>
    /// Height reported for a collapsed entry; it is static, so all entries share it.
    /// </summary>
    public static float closed_size = 135;
    private static float title_size = 65f;
    private float total_size = 65f;
    
    private float line_size = 43.6f;
    private float line_resize = 0.5f;
    
    private float bot_padding = 10f;
    private float animation_cast_time = 0.3f;
    /// <summary>
    /// Stagger between sub-stories in fade tween units: sub-story i (from 0) starts at tween value
    /// 0.5·(i+1). With two sub-stories the fade runs 0→2; the first fades over 0.5–1.5 and the
    /// second over 1–2.
    /// </summary>
    public static float OFFSETPEREACH = 0.5f;

    private List<SubStoryInfo_Prefab> substorys;
    private List<GameObject> lines;
    /// <summary>
    /// Signed (negative) line length for the fully open state; LineAction scales it by the tween
    /// value.
    /// </summary>
    private float needLinePart;

    static string _HOVER_NAME = "storyline_button_over";
    private bool isShowing = false;
    private float old_offset;
    private int mappingToData;
    /// <summary>
    /// Heights are accumulated as negative numbers going downward and returned as a positive size.
    /// Old sub-stories and line sprites are destroyed first, so calling SetUp again on the same
    /// object doesn't duplicate them.
    /// </summary>
    public float SetUp(Game.StoryTimeLine.StoryInfo storyitemdata, float offsetY, bool isShow, Transform parent, int mappingToData, Action<Card, string[]> storyAction) { //heihgt
        this.storyitemdata = storyitemdata;
        transform.parent = parent;
        transform.localPosition = new Vector3(0,offsetY,0);
        this.mappingToData = mappingToData;
        this.title_TC.Text = storyitemdata.storyTitle;
        
        this.background_TC.Text = storyitemdata.storyBackground;
        
        this.age_time_TC.Text = storyitemdata.timeText;
        this.age_time_TC.textmesh.fontStyle = FontStyle.Bold;
        switch ((AgeType) storyitemdata.storyIcon) {
        case AgeType.age_1: this.age_icon_sprite.SetSprite("age_icon1"); break;
        case AgeType.age_2: this.age_icon_sprite.SetSprite("age_icon2"); break;
        case AgeType.age_3: this.age_icon_sprite.SetSprite("age_icon3"); break;
        case AgeType.age_4: this.age_icon_sprite.SetSprite("age_icon4"); break;
        case AgeType.age_5: this.age_icon_sprite.SetSprite("age_icon5"); break;
        case AgeType.age_6: this.age_icon_sprite.SetSprite("age_icon6"); break;
        case AgeType.age_7: this.age_icon_sprite.SetSprite("age_icon7"); break;

        }
        

        title_btn.enableHover = true;
        title_btn._tk2dHoverSpriteId = title_btn_sprite.GetSpriteIdByName(_HOVER_NAME);
        
      
        float total_height = 0f;
        // The container is made active before the background text is measured and hidden again
        // afterwards when isShow is false.
        info_container.SetActive(true);




        total_height += -Common.GetAccurateBoundHeight(this.background_TC.textmesh);

        if(isShow) BuildInfoIcons(1f);
        else info_container.SetActive(false);
        this.isShowing = isShow;



        total_height += -40;//gap between background and substory

        if(substorys == null) substorys = new List<SubStoryInfo_Prefab>();
        else{
            foreach (SubStoryInfo_Prefab s in substorys) Destroy(s.gameObject);
            substorys.Clear();
        }

        if(lines == null) lines = new List<GameObject>();
        else {
            foreach (GameObject line in lines) Destroy(line.gameObject);
            lines.Clear();
        }




        // Each sub-story is placed at the running total and its returned height is subtracted.
        // Example: background 50, gap 40, two sub-stories of 100 give −290, then title −65 and
        // bottom gap −35 give −390, reported as 390.
        foreach (Game.StoryTimeLine.SubStoryInfo data in storyitemdata.subStory) {
            SubStoryInfo_Prefab item = ResourcesManager.PrefabLoader.Load<SubStoryInfo_Prefab>(ResourcesManager.PrefabLoader.ID.SubStoryInfo_Prefab);
            total_height += -item.SetUp(data, total_height, substory_container, storyAction);
            substorys.Add(item);
        }
        

        total_height += -title_size;

        

        total_height += -35;//gap between bottom and last substory


        
        this.total_size = total_height;
	    // Distance from the line's start down to the bottom, plus padding; with total −390 and
	    // lineup_T at y −80 this is −390 + 80 + 10 = −300.
	    needLinePart = total_height - lineup_T.localPosition.y + bot_padding;  
        if(isShow) setUpLine(needLinePart);
        return GameObjectExtensions.GetActive(info_container) ? Mathf.Abs(this.total_size) : Mathf.Abs(closed_size);
    }

    /// <summary>
    /// Builds a line of length |needLine| (needLine is negative). Sprites beyond that length are
    /// removed, the rest are reset to full scale, and the kept length is added back so only the
    /// shortfall remains. That shortfall is filled with full segments of 43.6 and one final partial
    /// segment scaled in y. Example: no lines and −100 gives two full segments, then −12.8 remains
    /// and becomes a segment at y scale 0.5·(12.8/43.6). A value of 0 adds nothing.
    /// </summary>
    private void setUpLine(float needLine){
        while(Mathf.Abs(lines.Count * line_size )> Mathf.Abs(needLine)){
            Destroy(lines[lines.Count-1].gameObject);
            lines.RemoveAt(lines.Count-1);
            
        }
           
        foreach (GameObject line in lines) {
            line.transform.localScale = new Vector3(line_resize,line_resize,1);
        }

        needLine += lines.Count * line_size;

        while (needLine != 0f) {
            GameObject line_GO = (GameObject)Instantiate(this.line_GO);
            line_GO.transform.parent = lineup_T;
            line_GO.transform.localPosition = new Vector3(0,-lines.Count * line_size, 0);
            if(Mathf.Abs(needLine) < Mathf.Abs(line_size)){
                line_GO.transform.localScale = new Vector3(line_resize,line_resize * Mathf.Abs((needLine / line_size)),1);
                needLine = 0f;
            }else{
                line_GO.transform.localScale = new Vector3(line_resize,line_resize,1);
                needLine += line_size;
            }
            lines.Add(line_GO);
        }
    }


    /// <summary>
    /// Replaces any previous tap handler; null leaves the current one in place.
    /// </summary>
    public void setOnTap (Action ontap) {
        if(ontap != null) this.title_btn.onTap = ontap;
    }

    /// <summary>
    /// Fades the whole entry; the background and sub-stories follow only while the entry is open.
    /// </summary>
    public void SetAlphaToAllAllComponents (float alpha) {
        age_icon_sprite.color = new Color(1, 1, 1, alpha);
        age_time_TC.textmesh.color = new Color(age_time_TC.textmesh.color.r, age_time_TC.textmesh.color.g, age_time_TC.textmesh.color.b,alpha);
        title_TC.textmesh.color = new Color(title_TC.textmesh.color.r, title_TC.textmesh.color.g, title_TC.textmesh.color.b,alpha);
        title_btn_sprite.color = new Color(1, 1, 1, alpha);
        line_GO.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, alpha);
        foreach (GameObject line in lines) line.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, alpha);
	    bot_line_sprite.color = new Color(1, 1, 1, alpha);
        if(isShowing){
            background_TC.textmesh.color = new Color(background_TC.textmesh.color.r, background_TC.textmesh.color.g, background_TC.textmesh.color.b,alpha);
            foreach (SubStoryInfo_Prefab substory in substorys) substory.SetAlphaToAllComponents(alpha);
        }


    }
    /// <summary>
    /// Touches only the expandable content, the background and the sub-stories.
    /// </summary>
    public void SetAlphaToAllComponents (float alpha) { //alpha set from substory
        background_TC.textmesh.color = new Color(background_TC.textmesh.color.r, background_TC.textmesh.color.g, background_TC.textmesh.color.b,alpha);
        foreach (SubStoryInfo_Prefab substory in substorys) substory.SetAlphaToAllComponents(alpha);

    }

    /// <summary>
    /// The active-state guards here and in ReleaseIcons make repeated calls do nothing.
    /// </summary>
    public void BuildInfoIcons(float alpha) {
        if(!GameObjectExtensions.GetActive(info_container)) {
            info_container.SetActive(true);
            foreach (SubStoryInfo_Prefab info in substorys) info.BuildInfoIcons(alpha);
        }
    }

    public void ReleaseIcons() {
        if(GameObjectExtensions.GetActive(info_container)) {
            info_container.SetActive(false);
            foreach (SubStoryInfo_Prefab info in substorys) info.ReleaseIcons();
        }
    }
    /// <summary>
    /// isOpen is the state before the tap, and isShowing flips at once, so getContainerSize already
    /// reports the target size during the animation. Opening hides the content, builds icons, grows
    /// the line over 0.3 s, then fades in over 0.3·(1 + n·0.5) s; with n = 2 that is 0.6 s. Closing
    /// fades out first, then shrinks the line and releases the icons.
    /// </summary>
    public void listItemOnclick()
    {
    
        bool isOpen = GameObjectExtensions.GetActive(info_container);
        this.isShowing = !isOpen;
        if(!isOpen){
            SetAlphaToAllComponents(0f);
            BuildInfoIcons(0f);
        }
        Action<object> LineAction = (object newVal) => {
            setUpLine((float)newVal * needLinePart);
        };
        Action<object> FadeAction = (object newVal) => {
            float v = (float)newVal;
            if(v > 1f) v = 1f;
            else if(v < 0f) v = 0f;
            background_TC.textmesh.color = new Color(background_TC.textmesh.color.r, background_TC.textmesh.color.g, background_TC.textmesh.color.b, v);
            for (int i = 0; i < substorys.Count; i++)
            {
                // Offsets each sub-story's fade by its stagger, clamped to 0..1.
                float v2 = (float)newVal - OFFSETPEREACH * (i+1);
                if(v2 > 1f) v2 = 1f;
                else if(v2 < 0f) v2 = 0f;
                substorys[i].SetAlphaToAllComponents(v2);
            }
        };

        iTween.ValueTo(this.gameObject, iTween.Hash("from", isOpen ? 1f + (substorys.Count * OFFSETPEREACH) : 0f, 
                                                    "to", isOpen ? 0f : 1f,
                                                    "looptype", iTween.LoopType.none, 
                                                    "time", isOpen ? (animation_cast_time * (1f + (substorys.Count * OFFSETPEREACH))) : animation_cast_time, 
                                                    "onupdate", isOpen ? FadeAction : LineAction, 
                                                    "oncomplete", (Action<object>)((object newVal) => {
                iTween.ValueTo(this.gameObject,iTween.Hash("from",isOpen ? 1f : 0f,
                                                           "to", isOpen ? 0f : 1f + (substorys.Count * OFFSETPEREACH),
                                                           "looptype", iTween.LoopType.none,
                                                           "time", isOpen ? animation_cast_time : (animation_cast_time * (1f + (substorys.Count * OFFSETPEREACH))),
                                                           "onupdate", isOpen ? LineAction : FadeAction,
                                                           "oncomplete",(Action<object>)((object newVal2) => {
                    // Alpha is reset to 1 even after closing, because the content is hidden by
                    // then and must be opaque before the next opening sets it to 0.
                    if(isOpen) ReleaseIcons();
                    SetAlphaToAllComponents(1f);
                    background_TC.textmesh.color = new Color(background_TC.textmesh.color.r, background_TC.textmesh.color.g, background_TC.textmesh.color.b, 1f);
                })));       
            })));
    }
    public float getContainerSize(){
        return isShowing ? Mathf.Abs(this.total_size) : Mathf.Abs(closed_size);
    }
    public bool isInfoContainerShown(){
        return this.isShowing;
    }
    public float getOldOffset(){
        return this.old_offset;
    }
    /// <summary>
    /// Returns the stored int index converted to float.
    /// </summary>
    public float getMappingToData(){
        return this.mappingToData;
    }
    public void setOldOffset(float f){
        this.old_offset = f;
    }
}
