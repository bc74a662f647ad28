/*
 * Holds one mail read from the server reply and parses its accessory text into integer pairs.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;
using System;
/// <summary>
/// 邮件世界数据
/// </summary>
public class MailData
{
 public string accessory;
 public string context;
 public int id;
 public string fromName;
 public string title;
 public int type;
 public long createDate;
 public bool lingqu=false;
 public List<int[]> getFujian()
        {
            List<int[]> fujian = new List<int[]>();
            // For example, "1,50;2,3" yields {1,50} and {2,3}. An empty entry, as from a trailing
            // ';', makes int.Parse throw.
            string[] entries = accessory.Split(';');
            for (int i = 0; i < entries.Length; i++)
            {
                string[] parts = entries[i].Split(',');
                int[] jiangli = new int[2];
                jiangli[0] = int.Parse(parts[0]);
                jiangli[1] = int.Parse(parts[1]);
                fujian.Add(jiangli);
            }
            return fujian;
        }

}
