/*
 * Picks and plays a second kind of skill sound by hero name, in the same pattern as AudioHeroOp.
 * Setup stores one of ten methods in PlayAudio according to the role's Name, Go_SkillPlotSfx
 * invokes it, and each method calls PlayEffectAudio with an effect number that maps to a Skill_
 * clip played at AudioTool.soundVolume. Unlike the hero version, PlayEffectAudio here also covers
 * effect 3. A name that is not listed leaves PlayAudio unchanged.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
public class AudioPlotOp : MonoBehaviour {
    public Action PlayAudio;

    static Dictionary<string,int> roleCamp;
    /// <summary>
    /// Of these ten names, ZhenJi, ZhangBao and JiangZiYa also appear in AudioHeroOp; each
    /// component chooses on its own, so the same hero can get a different clip from each.
    /// </summary>
    public void Setup(RoleData info) {
        switch(info.Name){
        case "甘宁": 
            PlayAudio = GanNing;
            break;
        case "黄月英":
            PlayAudio = HuangYueYing;
            break;
        case "杨修":
            PlayAudio = YangXiu;
            break;
        case "乐进": 
            PlayAudio = LeJin;
            break;
        case "张辽":
            PlayAudio = ZhangLiao;
            break;
        case "甄姬":
            PlayAudio = ZhenJi;
            break;
        case "张梁": 
            PlayAudio = ZhangLiang;
            break;
        case "华佗":
            PlayAudio = HuaTuo;
            break;
        case "张宝":
            PlayAudio = ZhangBao;
            break;
        case "姜子牙":
            PlayAudio = JiangZiYa;
            break;
        }
    }
    
    /// <summary>
    /// Numbers 1 to 13 each select one clip; any other number is silently ignored.
    /// </summary>
    void PlayEffectAudio(int effectNum){
        switch(effectNum){
        case 1:
            AudioController.Play("Skill_01_贯穿",AudioTool.soundVolume,0,0);    
            break;
        case 2:
            AudioController.Play("Skill_02_爆炸",AudioTool.soundVolume,0,0);    
            break;
        case 3:
            AudioController.Play("Skill_03_恢复",AudioTool.soundVolume,0,0);    
            break;
        case 4:
            AudioController.Play("Skill_04_燃烧",AudioTool.soundVolume,0,0);    
            break;
        case 5:
            AudioController.Play("Skill_05_洪水",AudioTool.soundVolume,0,0);    
            break;
        case 6:
            AudioController.Play("Skill_06_箭雨",AudioTool.soundVolume,0,0);    
            break;
        case 7:
            AudioController.Play("Skill_07_奔腾",AudioTool.soundVolume,0,0);    
            break;
        case 8:
            AudioController.Play("Skill_08_蓄能",AudioTool.soundVolume,0,0);    
            break;
        case 9:
            AudioController.Play("Skill_09_射击",AudioTool.soundVolume,0,0);    
            break;
        case 10:
            AudioController.Play("Skill_10_刀剑",AudioTool.soundVolume,0,0);    
            break;
        case 11:
            AudioController.Play("Skill_11_法阵",AudioTool.soundVolume,0,0);    
            break;
        case 12:
            AudioController.Play("Skill_12_雷鸣",AudioTool.soundVolume,0,0);    
            break;
        case 13:
            AudioController.Play("Skill_13_冰霜",AudioTool.soundVolume,0,0);    
            break;
        }
    }
    
    
    //--------------------身技能-------------------------------
    public void Go_SkillPlotSfx(){
        // Does nothing when Setup has not matched a name.
        if(PlayAudio != null)
            PlayAudio();
    }

    void GanNing(){
        PlayEffectAudio(2);
        
    }
    void HuangYueYing(){
        PlayEffectAudio(2);
    }
    void LeJin(){
        PlayEffectAudio(2);
        
    }
    void YangXiu(){
        PlayEffectAudio(2);        
    }
    void ZhangLiao(){
        PlayEffectAudio(2);        
    }
    void ZhenJi(){
        //甄姬
        PlayEffectAudio(2);        
    }
    void ZhangBao(){
        //张宝
        PlayEffectAudio(1);        
    }
    void ZhangLiang(){
        //张梁
        PlayEffectAudio(1);        
    }
    void HuaTuo(){
        // The only method here that uses effect 3.
        PlayEffectAudio(3);        
    }
    void JiangZiYa(){
        //姜子牙
        PlayEffectAudio(1);        
    }
}
