using UnityEngine;
namespace Fencing
{
    /// <summary>
    /// Интерфейс описывает два обязательных свойства объекта - экрана конструктора персонажа
    /// </summary>
    public interface IChangeWeaponScreen
    {
        /// <summary>
        /// Слот- ГеймОбджект, в котором проигрывается анимация смены оружия
        /// </summary>
        Transform Slot { get; }

        /// <summary>
        /// Контроллер анимации смены оружия
        /// </summary>
        ObjectPreview ObjectPreview { get; }
    }

}
