/*
 * Maps English UI strings to fixed Russian text so that scenes can switch language at run time.
 * For example, smallUILocalization passes a Text component's string through translate in Start
 * when the Rus preference is 1. The lookup is a single static switch with no loaded data, so each
 * new on-screen string needs its own case here. Keys are compared as exact strings, and any key
 * not listed gets one fixed fallback phrase instead of its own text.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LocakizationManagerUI : MonoBehaviour
{
    static Dictionary<string, int> bs;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Returns the Russian text for an exact English key. The comparison is ordinal and
    /// case-sensitive, and every space, line break and quote counts, so "Exit " or "exit" falls
    /// through to the default. A null argument matches no case label and also reaches the default.
    /// </summary>
    public static string translate(string text)
    {
        switch (text)
        {
            case "FartX":
                return "Пердеж-М";
            case "Metal Smell Fart":
                return "Металл Пахнет Пердежом";
            case "Fart of the dead":
                return "Пердеж Мертвецов";
            case "Fartlock Holes":
                return "Фартлок Холс";
            // "Exit" and "Quit" give the same result. Each spelling that can appear on screen
            // needs its own label, because only an exact key matches and C# allows no duplicate
            // case labels.
            case "Exit":
                return "Выход";
            case "Quit":
                return "Выход";
            case "Fartification":
                return "Заперживание";
            case "Settings":
                return "Настройки";
            case "Loading...":
                return "Загрузка...";
            case "- Reset all your progress":
                return "- Сброс прогресса";
            case "Are you fart enough and going exit?":
                return "Вы достаточно попердели и выходите?";
            case "Do you want exit to Main Menu? Unsaved fart will be lost.":
                return "Вы хотите выйти в Главное Меню? Несохраненный пердеж будет потерян.";
            case "Do you want exit to Desktop? Unsaved fart will be lost.":
                return "Вы хотите выйти на Рабочий Стол? Несохраненный пердеж будет потерян.";
            // The \n here is a real line-break character. The Text must break at that point for
            // the key to match, and the Russian result breaks at the same point.
            case "Do you really want reset all your progress?\nThis can't be undone.":
                return "Вы действительно хотите сбросить весь прогресс?\nЭто невозможно отменить.";
            case "Fart Timer":
                return "Пердежный Таймер";
            case "Back":
                return "Назад";
            case "Restart":
                return "Перезапуск";
            case "PAUSE":
                return "ПАУЗА";
            case "Total score":
                return "Всего очков";
            case "Top score":
                return "Лучшие очки";
            case "Farted in this game:":
                return "Запержено в этой игре:";
            case "Civilians":
                return "Людей";
            case "Police":
                return "Полиции";
            case "Butch":
                return "Задир";
            case "New Record!!":
                return "Новый рекорд!";
            case "Main Menu":
                return "Главное Меню";
            case "Resume":
                return "Возобновить";
            case "Busted!":
                return "Попался!";
            case "Reduce the pressure!":
                return "Снизь давление!";
            // The escaped quotes are literal quote characters in the key, so the on-screen text
            // must show them around Pause and Skip. The results keep the quotes and translate the
            // button names inside them.
            case "Press \"Pause\" or \"Skip\" to continue":
                return "Нажмите \"Пауза\" или \"Пропуск\" чтобы продолжить";
            case "Press \"Fire\" for Restart":
                return "Нажмите \"Огонь\" для Перезапуска";
            case "Fart Multiplier":
                return "Пердежный множитель";
            case "Stealth Fart Multiplier":
                return "Скрытный пердежный множитель";
            case "It's your score":
                return "Это твои очки";
            case "When the timer is over you will die":
                return "Когда таймер закончится - ты умрешь";
            case "Your Lifes":
                return "Твои жизни";
            case "Check the Total Score in the Pause Menu\nJust press \"Pause\" in the game":
                return "Проверь Суммарные Очки в Меню Паузы\nПросто нажми \"Пауза\" в игре";
            case "Score":
                return "Очки";
            // This is an identity mapping: the label comes back unchanged. Without this case, the
            // default would replace the label with the fallback phrase.
            case "FartMan:":
                return "FartMan:";
            case "Press \"Fire\" to restart":
                return "Нажмите \"Огонь\" для рестарта";
            // The spaces after the line break are part of the key and must match exactly. The
            // Russian result uses its own padding, which changes how the second line lines up.
            case "You open new\n             GAMEMODE!":
                return "Вы открыли новый\n          ГЕЙМ МОД!";
            // "Main Menu!" is a separate key from "Main Menu". Its result ends in the Russian
            // prepositional case, while the plain key gives the nominative.
            case "Main Menu!":
                return "Главном Меню!";
            case "Credits":
                return "Титры";
            case "Boss Fight":
                return "Битва с Боссом";
            case "Roof of Ass Destroyer":
                return "Крыша Разрушительной Задницы";
            case "Third level":
                return "Третий уровень";
            case "Hospital of Stinky Destiny":
                return "Госпиталь Вонючей Судьбы";
            case "Second level":
                return "Второй Уровень";
            case "Sewerage of Deadly Puzzle":
                return "Канализация Смертельных Загадок";
            case "First level":
                return "Первый уровень";
            case "Street of Bloody Fart":
                return "Улица Кровавого Пердежа";
            case "Select the level":
                return "Выберите уровень";
            case "Let's go to the top":
                return "Поднимаемся на вершину";
            case "Long Stairs - Big Troubles":
                return "Длинные Лестницы - Большие Проблемы";
            case "This is just the beginning":
                return "Это только начало";
            case "Metal Ass - Metal Fart":
                return "Металлическая Жопа - Металлический Пердеж";
            case "Elevator level":
                return "Уровень - Лифт";
            case "Elevator of Secrets Disclosure":
                return "Лифт Разоблачения Секретов";
            case "Start MSF":
                return "Начало МПП";
            case "Press \"Skip\" or \"Pause\" to skip intro":
                return "Нажмите \"Пропуск\" или \"Пауза\" для пропуска заставки";
            case "Push \"Fire\" Rapidly":
                return "Жми 'Огонь' Часто";
            // The trailing space is part of the key. Text reading "Height:" with no space matches
            // nothing and gets the fallback, and the result keeps the space.
            case "Height: ":
                return "Высота: ";
            case "km":
                return "км";
            case "Fartometre":
                return "Пердометр";
            // "Fart Energy" and "FART ENERGY" are two keys because matching is case-sensitive.
            // Each casing used on screen needs a label, and each result keeps the casing of its
            // key.
            case "Fart Energy":
                return "Запас Пердежа";
            case "FART ENERGY":
                return "ЗАПАС ПЕРДЕЖА";
            case "Sound On":
                return "Звуки Вкл";
            case "Music On":
                return "Музыка Вкл";
            case "Menu":
                return "Меню";
            case "CONTROL":
                return "УПРАВЛЕНИЕ";
            case "Control":
                return "Управление";
            // In the control hints, the key and button names stay in Latin letters. Only the
            // action words are translated.
            case "Fire - Space /F /Ctrl /mouse0":
                return "Огонь - Space/F/Ctrl/mouse0";
            case "Skip - Shift /R":
                return "Пропуск - Shift /R";
            case "Pause - Esc":
                return "Пауза - Esc";
            case "Fire - A /RT":
                return "Огонь - A /RT";
            case "Skip - B /Back":
                return "Пропуск - B /Back";
            case "Pause - Start":
                return "Пауза - Start";
            case "Gamepad Xbox":
                return "Геймпад Xbox";
            case "Keyboard":
                return "Клавиатура";
            case "Hi, man!":
                return "Здорово, братишка!";
            case "Ready?":
                return "На старт.";
            case "Steady!":
                return "Внимание.";
            case "GO!":
                return "МАРШ!";
            case "You open new Boost!":
                return "Вы открыли новый Буст!";
            // Like "Main Menu!", this exclamation form is given in the prepositional case. That is
            // the form that reads after "Зацените в", the result for "Check it out in" just below,
            // while plain "Fartification" gives the nominative.
            case "Fartification!":
                return "Заперживании!";
            case "Check it out in":
                return "Зацените в";
            case "YES":
                return "ДА";
            case "NO":
                return "НЕТ";
            case "Press \"Fire\" to continue":
                return "Нажмите \"Огонь\" для продолжения";
            case "\"Fire\" - continue dialogue":
                return "\"Огонь\" - продолжение";
            case "\"Skip\" - skip dialogue":
                return "\"Пропуск\" - пропуск диалога";
            case "Anonimus:":
                return "Аноним:";
            case "Press \"Fire\" to take the Banana Key":
                return "Нажмите \"Огонь\" чтобы взять Ключ-Банан";
            case "Press \"Fire\" to enter the sewerage":
                return "Нажмите \"Огонь\" для входа в канализацию";
            case "Press \"Fire\" to enter":
                return "Нажмите \"Огонь\" для входа";
            case "You get the key to the gate":
                return "Взят ключ от ворот";
            case "The key to the gate dropped":
                return "Ключ от ворот выпал";
            case "Pressing \"Fire\" accelerates the video":
                return "Нажатие \"Огонь\" ускоряет видео";
            case "Do it?":
                return "Сделать это?";
            case "I warned you!":
                return "Я тебя предупредил!";
            case "Really?":
                return "Действительно?";
            case "It's not necessary.":
                return "В этом нет необходимости.";
            case "Do you really want to do it?":
                return "Ты действительно хочешь сделать это?";
            case "Are you sure?":
                return "Уверен?";
            case "This can have bad consequences.":
                return "Это может иметь плохие последствия.";
            case "No way back.":
                return "Пути назад нет.";
            case "\"Fire\" - Select":
                return "\"Огонь\" - Выбор";
            case "Press \"Fire\" to interact":
                return "Нажмите \"Огонь\" для взаимодействия";
            // Item names are lowercase keys. Where the Russian word changes form, the result is
            // given in the object (accusative) form, such as швабру and записку. Words that do not
            // change, such as нож, look the same either way.
            case "scoop":
                return "совок";
            case "broom":
                return "швабру";
            case "hammer":
                return "молоток";
            case "drawing":
                return "чертеж";
            case "knife":
                return "нож";
            case "note":
                return "записку";
            case "blood":
                return "кровь";
            case "Inventory":
                return "Инвентарь";
            case "Description":
                return "Описание";
            case "I need anything long to get it.":
                return "Мне нужно что-то длинное, чтобы достать предмет.";
            case "Should I use the broom to take it?":
                return "Использовать швабру, чтобы достать предмет?";
            case "I can't budge the wardrobe without lubrication!":
                return "Я не могу сдвинуть шкаф без смазки!";
            case "Should I use blood like a grease?":
                return "Использовать кровь как смазку?";
            case "I can't move it, it's stuck!":
                return "Я не могу его сдвинуть, он застрял!";
            case "Do you want move it?":
                return "Ты хочешь его сдвинуть?";
            case "I need something heavy.":
                return "Мне нужно что-то тяжелое.";
            case "Can I use the hammer for break the wall?":
                return "Использовать молоток чтобы сломать стену?";
            case "Should I stab it with the knife?":
                return "Пырнуть его ножом?";
            case "I need something to stab the TV.":
                return "Мне нужно что-то, чтобы пырнуть телевизор.";
            case "But what can it be?":
                return "Но что это может быть?";
            case "Should I move the TV to the pentagram?":
                return "Перенести телевизор на пентаграмму?";
            case "Try to draw the signs?":
                return "Попытаться перенести знаки?";
            case "Should I go outside?":
                return "Выйти на улицу?";
            case "Am I ready for this?":
                return "Готов ли я к этому?";
            case "Press \"Fire\" to take Sword Key":
                return "Нажмите \"Огонь\" чтобы взять Ключ-Меч";
            case "Press \"Fire\" to pull the arm":
                return "Нажмите \"Огонь\" чтобы потянуть рычаг";
            case "Press \"Fire\" to up in hospital":
                return "Нажмите \"Огонь\" чтобы подняться в больницу";
            case "Press \"Fire\" to try open":
                return "Нажмите \"Огонь\" чтобы попытаться открыть";
            case "Press \"Fire\" to go to the roof":
                return "Нажмите \"Огонь\" чтобы подняться на крышу";
            case "Press \"Fire\" to go to the third floor":
                return "Нажмите \"Огонь\" чтобы подняться на третий этаж";
            case "Press \"Fire\" to go to the second floor":
                return "Нажмите \"Огонь\" чтобы подняться на второй этаж";
            case "Press \"Fire\" for take Pig Key":
                return "Нажмите \"Огонь\" чтобы взять Ключ-Свинью";
            case "Press \"Fire\" to heal":
                return "Нажмите \"Огонь\" для лечения";
            case "Zero Patient":
                return "Нулевой Пациент";
            case "Shoot him":
                return "Стреляй в него";
            case "You can't kill me!":
                return "Ты не можешь убить меня!";
            case "Press \"Skip\" or \"Pause\" to Resume":
                return "Нажмите \"Пропуск\" или \"Пауза\" для возобновления";
            case "LIFE":
                return "ЖИЗНЬ";
            case "PUSH   \"SKIP\"":
                return "ЖМИТЕ \"ПРОПУСК\"";
            case "CALL":
                return "ВЫЗОВ";
            case "ALERT":
                return "ТРЕВОГА";
            case "Push \"Fire\"":
                return "Жми \"Огонь\"";
            // The whole sentence is a single key. Any change to the English wording or punctuation
            // stops it from matching, and it then shows the fallback.
            case "The elevator moves to the top-secret underground storage of nuclear warheads. Please remain silent and do not pollute the air. The trip will be long.":
                return "Лифт движется на сверхсекретный, подземный склад ядерных боеприпасов. Пожалуйста, оставайтесь спокойны и не загрязняйте воздух. Путешествие будет долгим.";
            case "During the alert the elevator is not working.\nPlease stay calm and wait until the end of the alert. Then try again.":
                return "Во время тревоги лифт не работает.\nПожалуйста, будьте спокойны и дождитесь окончания тревоги. Затем попробуйте вновь.";
            case "E X I T":
                return "В Ы Х О Д";
            case "C O N T I N U E":
                return "П Р О Д О Л Ж И Т Ь";
            case "Press \"Fire\" to skip this, \"Skip\" to skip all":
                return "Нажмите \"Огонь\" для продолжения, \"Проспуск\" чтобы пропустить все";
            case "Salad Skunk:":
                return "Сэлэд Сканк:";
            case "Liquor Skunk:":
                return "Ликвер Сканк:";
            // "Colon" and "Colonel" give the same speaker label. Their results end in a colon
            // although neither key does, unlike speaker keys such as "Salad Skunk:", which carry
            // the colon in the key itself.
            case "Colon":
                return "Полковник:";
            case "Colonel":
                return "Полковник:";
            case "But the mission has been failed...":
                return "Правда миссия была провалена...";
            case "And they lived happily ever after...":
                return "И жили они долго и счастливо...";
            case "\'El:":
                return "";
            case "BLOODY MENSIS":
                return "БЛАДИ МЕНСИС";
            case "Bloody Mensis:":
                return "Блади Менсис:";
            case "CEO of ElbeRia Studio:":
                return "Ген. Директор студии ElbeRia:";
            case "ElbeRia Studio Worker:":
                return "Работник студии ElbeRia:";
            // This is an identity mapping, kept so that the title is not replaced by the fallback.
            case "METAL SMELL ASS":
                return "METAL SMELL ASS";
            case "FART!":
                return "ПЕРДИ!";
            case "If you want to skip the intro, press \"Fire\" or \"Skip\"":
                return "Если вы хотите пропустить заставку, нажмите \"Огонь\" или \"Пропуск\"";
            case "In the moments like these world needs a legendary hero...":
                return "В такие моменты миру нужен легендарный герой… ";
            case "seconds before\nthe explosion":
                return "секунд до взрыва";
            case "Face Control Frank:":
                return "Фрэнк - Фейс Контроль:";
            case "Check\nControl":
                return "Посмотреть\nУправление";
            case "- Check Control":
                return "- Посмотреть Управление";
            case "Resolution:":
                return "Разрешение:";
            case "Reduce - F1/Standart - F2/Increase - F3":
                return "Уменьшить - F1/Стандартное - F2/Увеличить - F3";
            case "Push \"Fire\"\nto talk":
                return "Нажми \"Огонь\"\nдля разговора";
            case "Push \"Space\"\nto dance":
                return "Нажми \"Огонь\"\nи танцуй";
            // Here the result adds a line break that the key does not have, so the Russian text
            // takes one more line than the English.
            case "Press \"Fire\" to continue conversation":
                return "Нажми \"Огонь\"\nдля продолжения разговора";
            case "Press \"Fire\" to take sock":
                return "Нажми \"Огонь\"\nчтобы взять носок";
            case "Press \"Fire\" to go to the hospital":
                return "Нажми \"Огонь\" чтобы отправиться в госпиталь";
        // Unknown keys return this fixed phrase instead of the input. In Russian mode, any string
        // missing from the switch shows this phrase rather than staying in English.
        default:
            return "Текст убежал";
        }
    }
}
