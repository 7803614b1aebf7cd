using UnityEngine;
using System;
using System.Collections;

public class ComboCounter
{
    /// <summary>
    /// Combo 持续时间是否快要结束
    /// </summary>
    bool _aboutToEnd;
    /// <summary>
    /// Combo 剩余持续时间
    /// </summary>
    float _remainingTime;
    /// <summary>
    /// Combo 时间
    /// </summary>
    float _comboTimeInBetween;
    int _currentCombo = 0;
    Job _comboJob;

    /// <summary>
    /// Combo 快要结束event
    /// </summary>
    public Action OnComboAboutToEnd = () => { };
    /// <summary>
    /// Combo 次数变化event
    /// </summary>
    public Action<int, int> OnCountChange = (a, b) => { };

    public int MaxCombo
    {
        get;
        set;
    }

    public ComboCounter(float comboTimeInBetween)
    {
        Reset(comboTimeInBetween);
    }

    /// <summary>
    /// 改变Combo间隔持续时间
    /// </summary>
    /// <param name="comboTimeInBetween"></param>
    public void Reset(float comboTimeInBetween)
    {
        _comboTimeInBetween = comboTimeInBetween;

        if(_comboJob != null)
        {
            _comboJob.Kill();
        }

        MaxCombo = 0;
        SetCount(0);
    }

    /// <summary>
    /// 结束Combo
    /// </summary>
    public void EndCombo()
    {
        SetCount(0);
    }
    /// <summary>
    /// 暂停Combo
    /// </summary>
    public void Pause()
    {
        if (_comboJob != null)
        {
            _comboJob.Pause();
        }
    }
    /// <summary>
    /// 解除暂停
    /// </summary>
    public void Unpause()
    {
        if (_comboJob != null)
        {
            _comboJob.Unpause();
        }
    }

    /// <summary>
    /// combo次数增加
    /// </summary>
    /// <param name="count"></param>
    public void Plus(int count)
    {
        // 重设Combo持续剩余时间
        _remainingTime = _comboTimeInBetween;
        //设置 快要结束event未已调用
        _aboutToEnd = false;
        //combo次数增加
        SetCount(_currentCombo + count);

        if (_comboJob != null)
        {
            _comboJob.Kill();
        }

        _comboJob = Job.Make(ComboCoroutine());
    }

    /// <summary>
    /// Combo 倒计时
    /// </summary>
    /// <returns></returns>
    System.Collections.IEnumerator ComboCoroutine()
    {
        while (_remainingTime > 0)
        {
            if (!_comboJob.Paused)
            {
                _remainingTime -= 0.1f;
            }

            if(_remainingTime < 1  &&  _aboutToEnd == false)
            {
                _aboutToEnd = true;
                OnComboAboutToEnd();
            }

            yield return new WaitForSeconds(0.1f);
        }

        EndCombo();
    }

    /// <summary>
    /// 设置Combo次数
    /// </summary>
    /// <param name="count"></param>
    void SetCount(int count)
    {
        if(_currentCombo != count)
        {
            int lastCombo = _currentCombo;
            _currentCombo = count;

            MaxCombo = Math.Max(MaxCombo, _currentCombo);  //最高连击次数

            OnCountChange(lastCombo, _currentCombo);       // 连击时 显示提示

        }
    }
}
