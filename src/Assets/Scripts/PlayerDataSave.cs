/*
 * Stores player progress in PlayerPrefs under fixed keys: money, points, the audio and shake
 * switches, the player name, per-role video progress and role unlocks. Each change is also copied
 * into the DataPass singleton, so running code sees it without reading prefs again. When a key is
 * missing, the getters write a default and return it: 1000 money, 0 points, both switches on and
 * the name "Player". The audio setter also starts or stops menu music through SoundManagerMenu.
 */
using UnityEngine;

public class PlayerDataSave : MonoSingleton<PlayerDataSave>
{
    //钱
    public int GetCurrentMoneyNum()
    {
        if(PlayerPrefs.HasKey("money"))
        {
            int num = PlayerPrefs.GetInt("money");
            return num;
        }
        else
        {
            // The first read stores the starting balance, so later AddMoney and UseMoney calls
            // find the key.
            PlayerPrefs.SetInt("money", 1000);
            return 1000;
        }
    }

    public int AddMoney(int num)
    {
        if(PlayerPrefs.HasKey("money"))
        {
            int currentNum = PlayerPrefs.GetInt("money");
            currentNum += num;
            PlayerPrefs.SetInt("money", currentNum);
        }
        else
        {
            // With no stored key the balance becomes num alone, not 1000 plus num. On a fresh
            // install AddMoney(50) stores 50, but if GetCurrentMoneyNum ran first the result is
            // 1050.
            PlayerPrefs.SetInt("money", num);
        }
        Debug.Log("增加money: " + num);
        int allNum = PlayerPrefs.GetInt("money");
        // DataPass.money is overwritten with the stored total, so the two are equal after each
        // add.
        MonoSingleton<DataPass>.Instance.money = allNum;
        return allNum;
    }

    public bool UseMoney(int num)
    {
        if (PlayerPrefs.HasKey("money"))
        {
            int currentNum = PlayerPrefs.GetInt("money");
            // Spending the exact balance is allowed: with 300 stored, UseMoney(300) leaves 0 and
            // returns true, while UseMoney(301) changes nothing and returns false.
            if (currentNum >= num)
            {
                PlayerPrefs.SetInt("money", currentNum - num);
                MonoSingleton<DataPass>.Instance.money = PlayerPrefs.GetInt("money");
                Debug.Log("消费成功money: " + num);
                return true;
            }
            else
            {
                Debug.Log("钱不足!!!");
                return false;
            }
        }
        else
        {
            // A missing key counts as no funds; unlike the getter, this path does not store 1000.
            Debug.Log("钱不足!!!");
            return false;
        }
    }

    //积分
    public int GetCurrentPointAll()
    {
        if(PlayerPrefs.HasKey("point"))
        {
            int num = PlayerPrefs.GetInt("point");
            return num;
        }
        else
        {
            PlayerPrefs.SetInt("point", 0);
            return 0;
        }
    }

    public int AddPoint(int num)
    {
        if (PlayerPrefs.HasKey("point"))
        {
            int currentNum = PlayerPrefs.GetInt("point");
            PlayerPrefs.SetInt("point", currentNum + num);
        }
        else
        {
            PlayerPrefs.SetInt("point", num);
        }
        // DataPass.pointAll is increased by num instead of being set from the stored total, so the
        // two agree only if they were equal before the call.
        MonoSingleton<DataPass>.Instance.pointAll += num;
        return PlayerPrefs.GetInt("point");
    }

    public bool GetAudioSwitchState()
    {
        int num = 1;
        if(PlayerPrefs.HasKey("audioSwitch"))
        {
            num = PlayerPrefs.GetInt("audioSwitch");
        }
        else
        {
            PlayerPrefs.SetInt("audioSwitch", 1);
            num = 1;
        }
        // Switches are stored as 1 or 0; any stored value other than 1 reads as off.
        return num == 1;
    }

    public void SetAudioSwitchState(bool state)
    {
        // DataPass is updated before the sound call because PlayMenuBgm plays only while
        // DataPass.audioSwitch is true.
        MonoSingleton<DataPass>.Instance.audioSwitch = state;
        if (state)
        {
            MonoSingleton<SoundManagerMenu>.Instance.PlayMenuBgm();
            PlayerPrefs.SetInt("audioSwitch", 1);
        }
        else
        {
            MonoSingleton<SoundManagerMenu>.Instance.StopAllBgm();
            PlayerPrefs.SetInt("audioSwitch", 0);
        }
    }

    public bool GetShakeSwitchState()
    {
        int num = 1;
        if (PlayerPrefs.HasKey("shakeSwitch"))
        {
            num = PlayerPrefs.GetInt("shakeSwitch");
        }
        else
        {
            PlayerPrefs.SetInt("shakeSwitch", 1);
            num = 1;
        }
        return num == 1;
    }

    public void SetShakeSwitchState(bool state)
    {
        if (state)
        {
            PlayerPrefs.SetInt("shakeSwitch", 1);
        }
        else
        {
            PlayerPrefs.SetInt("shakeSwitch", 0);
        }
        MonoSingleton<DataPass>.Instance.shakeSwitch = state;
    }

    public string GetPlayerName()
    {
        string _playerName = string.Empty;
        if (PlayerPrefs.HasKey("playerName"))
        {
            _playerName = PlayerPrefs.GetString("playerName");
        }
        else
        {
            PlayerPrefs.SetString("playerName", "Player");
            _playerName = "Player";
        }
        return _playerName;
    }

    public void SetPlayerName(string name)
    {
        PlayerPrefs.SetString("playerName", name);
        MonoSingleton<DataPass>.Instance.playerName = name;
    }

    public int GetRoleVideoUnlockProgress(int job)
    {
        // Each role has its own counter key; job 2, for example, uses "videoUnlockProgress2". An
        // unset counter reads as 0 and is not written.
        if(PlayerPrefs.HasKey("videoUnlockProgress" + job))
        {
            return PlayerPrefs.GetInt("videoUnlockProgress" + job);
        }
        return 0;
    }

    public void SetRoleVideoUnlockProgress(int job)
    {
        if(PlayerPrefs.HasKey("videoUnlockProgress" + job))
        {
            PlayerPrefs.SetInt("videoUnlockProgress" + job, GetRoleVideoUnlockProgress(job) + 1);
        }
        else
        {
            PlayerPrefs.SetInt("videoUnlockProgress" + job, 1);
        }
        // RoleUnlockList must have an entry at index job; its currentProgress is read back from
        // prefs after the increment.
        MonoSingleton<DataPass>.Instance.RoleUnlockList[job].currentProgress = GetRoleVideoUnlockProgress(job);
    }

    public bool isRoleUnlock(int job)
    {
        // Role 0 is unlocked from the start. Other roles count as unlocked once their
        // "isRoleUnlock" key exists, whatever string it holds.
        if (job == 0)
        {
            return true;
        }
        else
        {
            if(PlayerPrefs.HasKey("isRoleUnlock" + job))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    public void SetARoleUnlock(int job)
    {
        PlayerPrefs.SetString("isRoleUnlock" + job, "true");
        MonoSingleton<DataPass>.Instance.RoleUnlockList[job].isUnlock = true;
    }
}
