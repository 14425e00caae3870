/*
 * Describes a daily suggestion and supplies a fixed list of four sample suggestions. The JSON
 * names match the property names, except that ImageUrl is read from "Image_url".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace MINOVO.Models
{
    public  class DailySuggestionModel
    {
        [JsonPropertyName("Id")]
        public int Id { get; set; }
        /// <summary>
        /// These Required checks apply only when DataAnnotations validation runs, not during JSON
        /// deserialization.
        /// </summary>
        [Required]
        [JsonPropertyName("Message")]
        public string Message  { get; set; }
        [Required]
        [JsonPropertyName("Title")]
        public string Title { get; set; }
        [Required]
        [JsonPropertyName("Image_url")]
        public string ImageUrl { get; set; }
        [JsonPropertyName("Date")]
        public DateTime Date { get; set; }
         [JsonPropertyName("Reference")]
        public string Reference { get; set; }
        /// <summary>
        /// HymnId has no JSON attribute, so it uses the name "HymnId". GetSuggestions never sets
        /// it, which leaves 0 in every sample.
        /// </summary>
        public int HymnId {  get; set; }


        /// <summary>
        /// Each call builds a new list, so a caller that changes it does not affect later calls.
        /// Each item's Date is read from DateTime.Now while the list is built, not fixed at compile
        /// time. Reference puts a number and a title in one string, for example "183 - Dans Christ
        /// est Vainqueur".
        /// </summary>
        public static List<DailySuggestionModel> GetSuggestions()
        {
            return new List<DailySuggestionModel>
            {
                new DailySuggestionModel
                {
                    Id = 1,
                    Title = "Matin de Louange",
                    Message = "Commence ta journée avec un chant de louange.",
                    ImageUrl = "back1.jpg",
                    Date = DateTime.Now,
                    Reference = "183 - Dans Christ est Vainqueur"
                },
                new DailySuggestionModel
                {
                    Id = 2,
                    Title = "Verset du Jour",
                    Message = "Médite sur Jérémie 29:11 aujourd’hui.",
                    ImageUrl = "r.png",
                    Date = DateTime.Now,
                    Reference = "184 - Le Plan de Dieu"
                },
                new DailySuggestionModel
                {
                    Id =3,
                    Title = "Prière du Cœur",
                    Message = "Passe quelques minutes à parler à Dieu sincèrement.",
                    ImageUrl = "f.png",
                    Date = DateTime.Now,
                    Reference = "185 - Prière et Intimité"
                },
                new DailySuggestionModel
                {
                    Id = 4,
                    Title = "Acte d'Amour",
                    Message = "Encourage quelqu'un autour de toi aujourd’hui.",
                    ImageUrl = "f.png",
                    Date = DateTime.Now,
                    Reference = "186 - Aimer Comme Christ"
                }
            };
        }
    }
}
