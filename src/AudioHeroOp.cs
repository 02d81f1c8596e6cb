/*
 * Plays a skill sound effect for a hero. Setup matches the role's Name against a fixed list and
 * stores one of the per-hero methods in PlayAudio. Go_SkillSfx later invokes whatever was stored.
 * Each per-hero method either calls PlayEffectAudio with an effect number or does nothing.
 * PlayEffectAudio maps that number to a named clip played through AudioController at
 * AudioTool.soundVolume, so Setup has to run before Go_SkillSfx for any sound to play.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
public class AudioHeroOp : MonoBehaviour {
    /// <summary>
    /// Delegate chosen by Setup and invoked by Go_SkillSfx; it is null until Setup matches a name,
    /// and being public it can also be replaced or cleared from outside.
    /// </summary>
    public Action PlayAudio;

    static Dictionary<string,int> roleCamp;
    /// <summary>
    /// PlayAudio is assigned only on a match; a name with no case leaves whatever delegate was
    /// there before, and a null info throws on info.Name.
    /// </summary>
    public void Setup(RoleData info) {
		switch(info.Name){
		case "刘备":
			PlayAudio = LiuBei;
			break;
		case "诸葛亮":
			PlayAudio = ZhuGeLiang;
			break;
		case "关羽":
			PlayAudio = GuanYu;
			break;
		case "张飞":
			PlayAudio = ZhangFei;
			break;
		case "法正":
			PlayAudio = FaZheng;
			break;
		case "刘禅":
			PlayAudio = LiuChan;
			break;			
		case "关兴":
			PlayAudio = Guanxing;
			break;
		case "关平":
			PlayAudio = GuanPing;
			break;
		case "马谡":
			PlayAudio = MaWei;
			break;
		case "周仓":
			PlayAudio = ZhouCang;
			break;
		case "孙尚香":
			PlayAudio = SunShangXiang;
			break;
		case "小乔":
			PlayAudio = XiaoQiao;
			break;
		case "步练师":
			PlayAudio = BuLianShi;
			break;
		case "诸葛瑾":
			PlayAudio = ZhuGeJin;
			break;
		case "甄姬":
			PlayAudio = ZhenJi;
			break;
		case "曹仁":
			PlayAudio = CaoRen;
			break;
		case "貂蝉":
			PlayAudio = DiaoChan;
			break;
		case "吕布":
			PlayAudio = LvBu;
			break;
		case "左慈":
			PlayAudio = ZuoCi;
			break;
		case "祝融夫人":
			PlayAudio = ZhuRongFuRen;
			break;
		case "张角":
			PlayAudio = ZhangJiao;
			break;
		case "孟获":
			PlayAudio = MengHuo;
			break;
		case "潘璋":
			PlayAudio = PanZhang;
			break;
		case "徐盛":
			PlayAudio = XuSheng;
			break;
		case "夏侯惇":
			PlayAudio = XiaHouDun;
			break;
		case "荀彧":
			PlayAudio = XunYu;
			break;
		case "荀攸":
			PlayAudio = XunYou;
			break;
		case "姜子牙":
			PlayAudio = JiangZiYa;
			break;
		case "张宝":
			PlayAudio = ZhangBao;
			break;
		case "廖化":
			PlayAudio = LiaoHua;
			break;
		case "黄盖":
			PlayAudio = HuangGai;
			break;
		case "蔡文姬":
			PlayAudio = CaiWenJi;
			break;
		case "刘邦":
			PlayAudio = LiuBang;
			break;
		case "田丰":
			PlayAudio = TianFeng;
			break;
		}
    }
    
    /// <summary>
    /// Numbers 1, 2 and 4 through 13 each select one clip whose name starts with Skill_ and the
    /// two-digit number, for example 12 plays the Skill_12_ clip; any other number, including 3 and
    /// 0, plays nothing.
    /// </summary>
    void PlayEffectAudio(int effectNum){
		switch(effectNum){
		case 1:
			AudioController.Play("Skill_01_贯穿",AudioTool.soundVolume,0,0);	
			break;
		case 2:
			AudioController.Play("Skill_02_爆炸",AudioTool.soundVolume,0,0);	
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
    void CaoRen(){
    }
    /// <summary>
    /// Heroes whose method has an empty body, like this one, are still matched by Setup, so
    /// Go_SkillSfx runs for them and plays no sound.
    /// </summary>
    void TianFeng(){
    }
    void LiuBang(){
        // Effect 2 is the most used number in this file; the pairing of hero to effect lives only
        // in these method bodies, so changing a hero's sound means editing its method here rather
        // than Setup.
        PlayEffectAudio(2);
        
    }

    void YangXiu(){
        PlayEffectAudio(2);
    }
    void CaiWenJi(){
    }
    void ZhangLiao(){
        PlayEffectAudio(2);
    }
    void HuangGai(){
        //黄盖 无
    }
    void GanNing(){
        //甘宁 随身技能 贯穿
        PlayEffectAudio(1);
        
    }
    void LiaoHua(){
        //廖化 贯穿
        PlayEffectAudio(1);
        
    }
    void ZhangBao(){
        //张宝 随身技能 雷鸣
        PlayEffectAudio(12);
    }
    void JiangZiYa(){
        //姜子牙 随身技能 雷鸣
        PlayEffectAudio(12);
    }
    void XunYou(){
        //荀攸 无
    }
    void XunYu(){
        //荀彧
    }
    
    void XiaHouDun(){
        //夏侯惇 随身技能 贯穿
        PlayEffectAudio(1);
    }
    void XuSheng(){
        PlayEffectAudio(1);
    }
    void PanZhang(){
        //潘璋 无
    }
    void ZhangLiang(){
        //张梁 随身技能 贯穿
        PlayEffectAudio(1);
    }
    void HuaTuo(){
        //华佗 无
    }
    void MengHuo(){
        //孟获 无
    }
    void ZhangJiao(){
        //张角 无
    }
    void ZhuRongFuRen(){
        //祝融夫人 无
    }
    void ZuoCi(){
        //左慈 爆炸
        PlayEffectAudio(2);
    }
    void LvBu(){
        //吕布 随身技能 爆炸
        PlayEffectAudio(2);
    }
    void DiaoChan(){
        //貂蝉 随身技能 贯穿
        PlayEffectAudio(1);
    }
    void LeJin(){
        PlayEffectAudio(2);

    }
    void ZhenJi(){
        //甄姬 无
    }
    void ZhuGeJin(){
        // Effect 8 is used only by this hero in this file.
        PlayEffectAudio(8);
    }
    void BuLianShi(){
        // Effect 4 is used only by this hero in this file.
        PlayEffectAudio(4);


    }
    void XiaoQiao(){
        PlayEffectAudio(2);


    }
    void SunShangXiang(){
    }
    void ZhouCang(){
        PlayEffectAudio(1);

    }
    void MaWei(){
        PlayEffectAudio(2);

    }
    void GuanPing(){
        PlayEffectAudio(2);

    }
    void Guanxing(){
        PlayEffectAudio(2);
    }
    void LiuChan(){
    }
    void FaZheng(){
        //法正
        PlayEffectAudio(2);
    }

    void HuangYueYing(){
        PlayEffectAudio(2);

    }
    void ZhangFei(){
        PlayEffectAudio(1);
    }
    void GuanYu(){
        PlayEffectAudio(1);

    }
    void ZhuGeLiang(){
        PlayEffectAudio(2);

    }
    void LiuBei(){
        //刘备 无

    }

    public void Go_SkillSfx(){
		
        // The null check covers a component whose Setup never matched a name; the invoked method
        // decides which clip, if any, plays.
        if(PlayAudio != null)
            PlayAudio();
    }
}
