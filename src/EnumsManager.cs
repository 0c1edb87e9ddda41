/*
 * Declares two enums in a static class: one for the supported languages and one naming each menu
 * and game-screen text entry, with a prefix for its screen, section and widget kind.
 */
using UnityEngine;

public static class EnumsManager
{
    /// <summary>
    /// Members get implicit values in declaration order, so es is 0 and en is 1. Any code that
    /// stores or compares a language by number depends on this order.
    /// </summary>
    public enum Language
    {
        es,
        en
    }

    /// <summary>
    /// Values also count up from 0 in declaration order, so menu_button_continue is 0. Inserting or
    /// moving a member renumbers every member after it.
    /// </summary>
    public enum MenuKey
    {
        menu_button_continue,
        menu_button_language,
        menu_button_controls,
        menu_button_credits,
        menu_button_reset,
        menu_button_exitTheInteractive,

        menu_language_text_language,
        menu_language_text_subtitles,

        menu_language_button_spanish,
        menu_language_button_english,
        menu_language_button_subtitlesEnable,
        menu_language_button_subtitlesDisabled,
        menu_language_button_continue,

        menu_controls_text_joystick_walking,
        menu_controls_text_joystick_menu,
        menu_controls_text_joystick_jump,
        menu_controls_text_joystick_camera,

        menu_controls_text_keyboard_menu,
        menu_controls_text_keyboard_walkingWasd,
        menu_controls_text_keyboard_jump,
        menu_controls_text_keyboard_camera,
        menu_controls_text_keyboard_walkingArrows,
        menu_controls_button_return,

        /// <summary>
        /// Credits keys are split into step1 and step2 groups, and step1 keys come in title and
        /// body pairs.
        /// </summary>
        menu_credits_step1_text_title_ideaDesignAndRealization,
        menu_credits_step1_text_body_ideaDesignAndRealization,
        menu_credits_step1_text_title_music,
        menu_credits_step1_text_body_music,
        menu_credits_step1_text_title_liveSoundFromInterviews,
        menu_credits_step1_text_body_liveSoundFromInterviews,
        menu_credits_step1_text_title_programming,
        menu_credits_step1_text_body_programming,
        menu_credits_step1_text_title_testimonials,
        menu_credits_step1_text_body_testimonials,

        menu_credits_step2_text_title_acknowledgments,
        menu_credits_step2_body_title_acknowledgments_people,
        menu_credits_step2_text_title_acknowledgments_companies,
        menu_credits_step2_text_title_supportOf,
        menu_credits_step2_text_title_inMemory,

        menu_credits_button_reset,
        menu_credits_button_return,
        menu_credits_button_exit,

        /// <summary>
        /// The remaining keys cover loading text, the gameStart screen and its disclaimers, and the
        /// gameEnd plates.
        /// </summary>
        menu_loading_text,
        gameStart_title_text,
        gameStart_body_text,
        gameStart_disclaimer_warning_text,
        gameStart_disclaimer_headphones_text,
        gameStart_disclaimer_menu_text,

        gameEnd_endPlate1_text,
        gameEnd_endPlate2_text,
        gameEnd_endPlate3_text,
        gameEnd_endPlate4_text,
        gameEnd_button_credits
    }
}
